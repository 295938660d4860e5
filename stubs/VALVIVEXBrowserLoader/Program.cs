// Plain stand-in for the browser loader program that valvivex.nia's wait form starts
// (VALVIVEXBrowserLoader.exe -path"<config>"): a browser window is not rebuilt. It reads the
// address of the config (browser/navigate/url, else browser/home), opens it as a browser does
// (GET, following redirects) and then stays open, as the window would, until it is closed.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Linq;

namespace VALVIVEXBrowserLoader
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string config = null;
            foreach (var arg in args)
                if (arg.StartsWith("-path"))
                    config = arg.Substring("-path".Length).Trim('"');
            if (config == null || !File.Exists(config))
            {
                Console.Error.WriteLine("usage: VALVIVEXBrowserLoader.exe -path\"CONFIG.xml\"");
                return 2;
            }
            var browser = XDocument.Load(config).Root.Element("browser");
            var url = (string)browser?.Element("navigate")?.Element("url") ?? (string)browser?.Element("home");
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Proxy = null;
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    Console.WriteLine("{0} {1}: {2}", (int)response.StatusCode, response.ResponseUri, reader.ReadToEnd());
            }
            catch (WebException e)
            {
                Console.Error.WriteLine("{0}: {1}", url, e.Message);
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
