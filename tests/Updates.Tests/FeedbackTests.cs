using System;
using System.IO;
using System.Web;
using System.Xml;
using feedbackDocument;
using ICSharpCode.SharpZipLib.BZip2;
using Xunit;
using static Updates.Tests.Packages;

namespace Updates.Tests
{
    public class FeedbackTests
    {
        private static XmlDocument Decode(string query)
        {
            var doc = new XmlDocument();
            using (var input = new BZip2InputStream(new MemoryStream(Convert.FromBase64String(HttpUtility.UrlDecode(query)))))
                doc.Load(input);
            return doc;
        }

        private static string Deploy(string productCode, string version)
        {
            string path = Path.Combine(TempDir(), "deploy.xml");
            File.WriteAllText(path, string.Format("<deploy><product productCode=\"{0}\"><s td=\"\" ls=\"20200101120000\" rv=\"{{R1}}\" pc=\"{0}\" hn=\"\" pv=\"{1}\" id=\"1.1.2020\" it=\"10:00:00\"><c/></s></product></deploy>", productCode, version));
            return path;
        }

        [Fact]
        public void FeedbackCarriesTheInstalledServerProductsAndIsAppendedOnce()
        {
            string query = FeedbackDocument.CreateNewFeedbackDocument(Deploy(CGMSERVER, "1.2.3"), OriginEnum.cgmserver);

            XmlDocument feedback = Decode(query);
            Assert.Equal("cgmserver", feedback.SelectSingleNode("feedback/ServerProducts/@originFrom").Value);
            Assert.Equal("1.2.3", feedback.SelectSingleNode("feedback/ServerProducts/productInstalledInfos[@productCode='" + CGMSERVER + "']/installedInfoEx/@version").Value);

            // The server core adds its own products to a client's feedback; products already there stay as they are.
            XmlDocument appended = Decode(FeedbackDocument.AppendToFeedbackDocument(query, Deploy(PCDOKTOR, "9.9"), OriginEnum.UPDATED));
            Assert.Equal(1, appended.SelectNodes("feedback/ServerProducts").Count);
            Assert.Null(appended.SelectSingleNode("//productInstalledInfos[@productCode='" + PCDOKTOR + "']"));

            Assert.Equal("broken", FeedbackDocument.AppendToFeedbackDocument("broken", Deploy(PCDOKTOR, "9.9"), OriginEnum.UPDATED));
        }

        [Fact]
        public void InstalledProductWithoutInstallTimeIsStillReported()
        {
            string deploy = Deploy(CGMSERVER, "1.2.3");
            File.WriteAllText(deploy, File.ReadAllText(deploy).Replace(" it=\"10:00:00\"", ""));

            XmlDocument feedback = Decode(FeedbackDocument.CreateNewFeedbackDocument(deploy, OriginEnum.cgmserver));

            Assert.Equal("1.2.3", feedback.SelectSingleNode("feedback/ServerProducts/productInstalledInfos[@productCode='" + CGMSERVER + "']/installedInfoEx/@version").Value);
        }
    }
}
