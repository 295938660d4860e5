using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.Zip;

namespace Updates.Tests
{
    /// <summary>Builds update packages (.mxx: a zip whose comment is its summaryInfo) and a stand-in update server folder.</summary>
    internal static class Packages
    {
        public const string PCDOKTOR = "{81F07A4F-A47E-4E0F-A75D-D24BD09BB2D8}";
        public const string CGMSERVER = "{8FE2C676-72E8-4024-9066-710FE32112E8}";
        public const string MEDICAL = "{0726B7A2-A8F4-4BE1-A086-A93E9A5BA5BC}";

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "updates-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>installType "I" (full) or "H" (hotfix named hotfixName).</summary>
        public static string Mxx(string dir, string file, string productCode, string installType, string lastSave, string hotfixName = null)
        {
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, file);
            string summary = string.Format(
                "<summaryInfo><productCode>{0}</productCode><installType>{1}</installType><lastSaveDateString>{2}</lastSaveDateString>" +
                "<revision>{{{3}}}</revision><productVersion>3.2.0.1</productVersion><hotfixDescription>{4}</hotfixDescription>{5}" +
                "<misMsiInstall>1</misMsiInstall><minProductDate>20000101000000</minProductDate><upgradeCode>{{00000000-0000-0000-0000-0000000000AA}}</upgradeCode><changesXml/></summaryInfo>",
                productCode, installType, lastSave, Guid.NewGuid().ToString().ToUpper(), file,
                hotfixName == null ? "" : "<hotfixName>" + hotfixName + "</hotfixName>");
            using (var zip = new ZipOutputStream(File.Create(path)))
            {
                zip.SetComment(summary);
                zip.PutNextEntry(new ZipEntry("setup.msi"));
                byte[] body = new byte[1024];
                zip.Write(body, 0, body.Length);
                zip.CloseEntry();
            }
            return path;
        }

        public const string CGMCLIENT = "{3ED5E236-8C33-44A9-8A5E-64780464A80E}";

        /// <summary>Installs products for the msi.dll stand-in: code and install folder pairs.</summary>
        public static void InstallProducts(params string[] codeAndFolder)
        {
            string list = Path.Combine(TempDir(), "products.txt");
            using (var w = new StreamWriter(list))
                for (int i = 0; i < codeAndFolder.Length; i += 2)
                    w.WriteLine("{0} InstallLocation={1}", codeAndFolder[i], codeAndFolder[i + 1]);
            Environment.SetEnvironmentVariable("VALVIVEX_MSI_PRODUCTS", list);
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>A stand-in update server over a folder with one licence and the given packages.</summary>
        public static UpdateServer.Server Server(string folder, out string baseUrl, string licence)
        {
            File.WriteAllText(Path.Combine(folder, "licences.txt"), licence + "\n");
            baseUrl = string.Format("http://127.0.0.1:{0}/", FreePort());
            var server = new UpdateServer.Server(folder, baseUrl);
            server.Start();
            return server;
        }
    }
}
