// Stand-in for the vendor's public update server. It serves, from one folder:
//   licences.txt            one licence a line: "serial key productCode[,productCode…]"
//   packages/<dir>/<f>.mxx  the update packages (zip files whose comment is their summaryInfo XML)
// GET …/upgrade.php with Basic credentials serial:key answers the update list of that licence
// (hotfixInfoCollection: every package of a licensed product); a wrong or missing licence gets
// 401. GET /packages/<dir>/<f>.mxx serves the package. It listens on 127.0.0.1 only; requests
// sent to it as a proxy (absolute addresses, such as the update address the code names, when the
// program's proxy setting points here) are answered the same way, and the packages it lists then
// carry the address that was asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace UpdateServer
{
    public class Server : IDisposable
    {
        private readonly string folder;
        private readonly TcpListener listener;

        /// <summary>prefix: http://127.0.0.1:PORT/ (the loopback port it listens on).</summary>
        public Server(string folder, string prefix)
        {
            this.folder = Path.GetFullPath(folder);
            listener = new TcpListener(IPAddress.Loopback, new Uri(prefix).Port);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "UpdateServer" }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(client));
            }
        }

        /// <summary>One request a connection (HTTP/1.0 style): request line and headers, then the answer.</summary>
        private void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                int status = 200;
                string contentType = "application/octet-stream";
                byte[] body = new byte[0];
                try
                {
                    string[] requestLine = ReadLine(stream).Split(' ');
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                    string host;
                    headers.TryGetValue("Host", out host);
                    // A proxied request names the whole address; a direct one only its path.
                    Uri url = new Uri(requestLine[1].StartsWith("/") ? "http://" + host + requestLine[1] : requestLine[1]);
                    string path = Uri.UnescapeDataString(url.AbsolutePath);
                    Console.WriteLine("{0} {1}", requestLine[0], url);
                    string authorization;
                    headers.TryGetValue("Authorization", out authorization);
                    string file = Path.GetFullPath(Path.Combine(folder, path.TrimStart('/')));
                    if (path.EndsWith("/upgrade.php", StringComparison.OrdinalIgnoreCase))
                    {
                        string[] licence = FindLicence(authorization);
                        if (licence == null)
                            status = 401;
                        else
                        {
                            body = Encoding.UTF8.GetBytes(UpdateList(licence[2].Split(','), url).OuterXml);
                            contentType = "text/xml; charset=utf-8";
                        }
                    }
                    else if (path.StartsWith("/packages/") && file.StartsWith(Path.Combine(folder, "packages")) && File.Exists(file))
                        body = File.ReadAllBytes(file);
                    else
                        status = 404;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    status = 500;
                }
                string head = string.Format("HTTP/1.0 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n{4}\r\n",
                    status, status == 200 ? "OK" : status == 401 ? "Unauthorized" : status == 404 ? "Not Found" : "Error", contentType, body.Length,
                    status == 401 ? "WWW-Authenticate: Basic realm=\"updates\"\r\n" : "");
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
                if (b != '\r') line.Append((char)b);
            return line.ToString();
        }

        /// <summary>The licence line (serial, key, product codes) the Basic credentials name, or null.</summary>
        private string[] FindLicence(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return null;
            string[] credentials = Encoding.ASCII.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())).Split(new[] { ':' }, 2);
            string licences = Path.Combine(folder, "licences.txt");
            if (credentials.Length != 2 || !File.Exists(licences))
                return null;
            return File.ReadAllLines(licences)
                .Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .FirstOrDefault(l => l.Length == 3 && l[0] == credentials[0] && l[1] == credentials[1]);
        }

        private XmlDocument UpdateList(ICollection<string> productCodes, Uri requestUrl)
        {
            var doc = new XmlDocument();
            XmlElement collection = doc.CreateElement("hotfixInfoCollection");
            doc.AppendChild(collection);
            string packages = Path.Combine(folder, "packages");
            if (!Directory.Exists(packages))
                return doc;
            foreach (string package in Directory.GetFiles(packages, "*.mxx", SearchOption.AllDirectories).OrderBy(p => p))
            {
                var summary = new XmlDocument { XmlResolver = null };
                using (var zip = new ZipFile(package))
                    summary.LoadXml(zip.ZipFileComment);
                XmlNode productCode = summary.SelectSingleNode("/summaryInfo/productCode");
                if (productCode == null || !productCodes.Contains(productCode.InnerText.Trim(), StringComparer.OrdinalIgnoreCase))
                    continue;

                XmlElement hotfixInfo = doc.CreateElement("hotfixInfo");
                hotfixInfo.AppendChild(doc.ImportNode(summary.DocumentElement, true));
                string relative = package.Substring(folder.Length).Replace(Path.DirectorySeparatorChar, '/');
                XmlElement location = doc.CreateElement("hotfixFullFileName");
                location.InnerText = requestUrl.GetLeftPart(UriPartial.Authority) + relative;
                hotfixInfo.AppendChild(location);
                XmlElement size = doc.CreateElement("hotfixSize");
                size.InnerText = new FileInfo(package).Length.ToString();
                hotfixInfo.AppendChild(size);
                collection.AppendChild(hotfixInfo);
            }
            return doc;
        }
    }
}
