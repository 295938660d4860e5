/*
 * Collects the update packages available for one product, as WebHotfixInfo objects, from an XML
 * list of hotfixInfo elements. The list is either handed to the second constructor or, when the
 * first constructor is used, downloaded from a URL with HTTP Basic credentials through
 * getWebPackages and rawWebRequest. GetWebPackagesInfos then keeps only the entries whose product
 * code matches. Tracing of calls and responses is controlled by ssIntf.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace valvivex.update
{
    public class WebPackages
    {
        public static readonly string UPDATE_URL = @"http://updates.example/upgrade/upgrade.php";
        /// <summary>
        /// The switch is named after the class in lower case and defaults to "0", so tracing stays
        /// off unless configuration turns it on.
        /// </summary>
        private static BooleanSwitch ssIntf=
                      new BooleanSwitch(typeof(WebPackages).Name.ToLowerInvariant(),
                      "Protokoluje rozhranni " + typeof(WebPackages).ToString(), "0");
        private string password;
        private string productCode;
        private string url;
        private string username;
	    private XmlDocument webPackages = null;

        /// <summary>
        /// implicitni konstruktor - url test
        /// </summary>
        /// <param name="prodCod">productCode produktu</param>
        /// <param name="wUrl">URL {UPDATE_URL}</param>
        /// <param name="us">Username - servisní číslo</param>
        /// <param name="pwd">Password - licenční klíč</param>
        public WebPackages(string prodCod, string wUrl, string us, string pwd)
        {
            if (prodCod == null) throw new ArgumentNullException("nebyl zadan productcode");
            if (wUrl == null) throw new ArgumentNullException("nebyla zadana url odkud jsou dostupne web balicky");
            // Only the first and last characters are checked, so any text wrapped in braces
            // passes.
            if (!prodCod.StartsWith("{") || !prodCod.EndsWith("}"))
                throw new ArgumentException(
                    String.Format("productcode byl zadan v nespravnem tvaru zadany tvar:{0} - spravny tvar: {{81F07A4F-A47E-4E0F-A75D-D24BD09BB2D8}}", prodCod));
            if (us == null) throw new ArgumentNullException("nebyl zadan username - seriove cislo");
            if (pwd == null) throw new ArgumentNullException("nebyl zadano heslo - licencni klic");
            productCode = prodCod;
            password = pwd;
            username = us;
            url = wUrl;
        }

        /// <summary>
        /// metoda konstruktor {produkcni mod}
        /// </summary>
        /// <param name="doc">vstupní dokument s upgrady</param>
        /// <param name="productcode">productCode produktu</param>
        public WebPackages(System.Xml.XmlDocument doc, string productcode)
        {
            // This constructor leaves url and the credentials unset, which works because
            // GetWebPackagesInfos never downloads while webPackages is set.
            if (doc == null) throw new ArgumentNullException("nebyl zadan xml document");
            if (productcode == null) throw new ArgumentException("nebyl zadan product code");
            productCode = productcode;
            webPackages = doc;
        }

        /// <summary>
        /// metoda pro stažení dat z url s basic autorizací
        /// </summary>
        /// <param name="url"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns>
        /// data odpovědi serveru
        /// </returns>
        /// <exception cref="Exception">nepodařilo se stáhnout upgrade</exception>
        public static byte[] rawWebRequest(string url, string username, string password)
        {
            // The password is replaced by "***" in the trace line.
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+rawWebRequest|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), url, username, "***"));
            var result = new byte[0];
            var request = WebRequest.Create(url);
            request.ContentType = "application/xml; charset=utf-8";
            String authInfo = String.Format("{0}:{1}", username, password);
            // The header is built by hand so the credentials go with the first request instead of
            // after a challenge; "a:b" is ASCII-encoded and Base64 turns it into "YTpi".
            String authorization = Convert.ToBase64String(Encoding.ASCII.GetBytes(authInfo));
            request.Headers.Add("Authorization", "Basic " + authorization);
            request.Method = "GET";
            using (var response = request.GetResponse())
            {
                using (var responseStream = response.GetResponseStream())
                {
                    var memoryStream = new MemoryStream();
                    var buffer = new Byte[32768];
                    int bytes;
                    // The body is copied in 32 KB chunks until Read returns 0, so the result holds
                    // the whole response whatever its length.
                    while ((bytes = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                        memoryStream.Write(buffer, 0, bytes);
                    memoryStream.Flush();
                    result = memoryStream.ToArray();
                }
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-rawWebRequest|{2}", ssIntf.DisplayName,DateTime.Now.ToString("o"),result == null ? "null": result.Length.ToString()));
            // With the switch on, the full response is also traced as UTF-8 text.
            Trace.WriteLineIf(ssIntf.Enabled, System.Text.Encoding.UTF8.GetString(result));
            return result;
        }

        public ICollection<IInstallInfo> GetWebPackagesInfos()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetWebPackagesInfos|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            
            // A downloaded document is not stored in webPackages, so with the first constructor
            // every call downloads the list again.
            XmlDocument doc = (webPackages == null) ? getWebPackages() : webPackages;
            var result = new List<IInstallInfo>();

            // The product code is placed inside double quotes in the XPath and must equal the text
            // of summaryInfo/productCode exactly; with no match the returned list is empty.
            foreach (XmlNode node in doc.SelectNodes(String.Format("/hotfixInfoCollection/hotfixInfo[summaryInfo/productCode/text()=\"{0}\"]", productCode)))
            {
                var webHotfix = new WebHotfixInfo((XmlElement)node);
                result.Add(webHotfix);
            }

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetWebPackagesInfos|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result.Count));
            return result;
        }

        private static byte[] simpleWebRequest(string url, string username, string password)
        {
            // Unlike rawWebRequest, WebClient sends these credentials only once the server asks
            // for them.
            return new WebClient
            {
                Credentials = new NetworkCredential(username, password)
            }.DownloadData(new Uri(url));
        }

        /// <summary>
        /// metoda pro stažení upgradu, který je pod heslem
        /// zakomponován basic authorization mechanizmus
        /// </summary>
        /// <remarks>ve formatu
        /// Request Headers
        /// Authorization: Basic &lt;credentials&gt;</remarks>
        /// <returns>XmlDocument created with servers package and productCode</returns>
        private XmlDocument getWebPackages()
        {
            var bytes = rawWebRequest(url, username, password);
            var doc = new XmlDocument();

            using (var source = new MemoryStream(bytes))
            {
                // Load throws if the bytes are not well-formed XML, including an empty response,
                // since a document needs a root element.
                doc.Load(source);
            }
            return doc;
        }
    }
}
