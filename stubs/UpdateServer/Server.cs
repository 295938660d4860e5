// Stand-in for the vendor's public update server. It serves, from one folder:
//   licences.txt            one licence a line: "serial key productCode[,productCode…]"
//   packages/<dir>/<f>.mxx  the update packages (zip files whose comment is their summaryInfo XML)
// GET …/upgrade.php with Basic credentials serial:key answers the update list of that licence
// (hotfixInfoCollection: every package of a licensed product); a wrong or missing licence gets
// 401. GET /packages/<dir>/<f>.mxx serves the package. Requests sent to it as a proxy (absolute
// addresses, e.g. for the update address the code names) are answered the same way.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace UpdateServer
{
    public class Server : IDisposable
    {
        private readonly string folder;
        private readonly HttpListener listener = new HttpListener();

        public Server(string folder, string prefix)
        {
            this.folder = Path.GetFullPath(folder);
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "UpdateServer" }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                Console.WriteLine("{0} {1}", context.Request.HttpMethod, context.Request.Url);
                if (path.EndsWith("/upgrade.php", StringComparison.OrdinalIgnoreCase))
                {
                    string[] licence = FindLicence(context.Request.Headers["Authorization"]);
                    if (licence == null)
                    {
                        response.StatusCode = 401;
                        response.AddHeader("WWW-Authenticate", "Basic realm=\"updates\"");
                        return;
                    }
                    byte[] body = Encoding.UTF8.GetBytes(UpdateList(licence[2].Split(','), context.Request.Url).OuterXml);
                    response.ContentType = "text/xml; charset=utf-8";
                    response.OutputStream.Write(body, 0, body.Length);
                    return;
                }
                string file = Path.GetFullPath(Path.Combine(folder, path.TrimStart('/')));
                if (path.StartsWith("/packages/") && file.StartsWith(Path.Combine(folder, "packages")) && File.Exists(file))
                {
                    byte[] body = File.ReadAllBytes(file);
                    response.ContentType = "application/octet-stream";
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                    return;
                }
                response.StatusCode = 404;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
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
