using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using valvivex.Tools.Xml;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Samostatná služba, která poskytuje služby Nestoolu.
    /// </summary>
    [ComVisible(false)]
    public class StandaloneController
    {
        /// <summary>
        /// Vrací příznak zobrazení chyby
        /// </summary>
        private bool ShowErrorRequested => ComStarter.ShowErrorRequested;

        /// <summary>
        /// Ziskej datovou schránku z nastaveného cache adresáře
        /// </summary>
        /// <returns>Návratový kód</returns>
        internal int InboxGetCached(string xmlUser, string xmlData, out string xmlOutput)
        {
            // The exception filter catches only when ShowErrorRequested is set; otherwise the
            // exception propagates to the COM caller and xmlOutput is never assigned.
            Logger.Method();
            int res;
            try
            {
                // Disposing the service only nulls its input references; ResponseXml stays
                // readable, so the output is copied inside the using block.
                using(StandaloneServices service = new StandaloneServices(xmlUser, xmlData))
                {
                    // StandaloneServices.InboxGetCached catches its own exceptions, so this outer
                    // catch mostly sees failures while parsing the input strings in the
                    // constructor.
                    res = service.InboxGetCached();
                    xmlOutput = service.ResponseXml.ToString();
                }
            }
            catch(Exception ex) when(ShowErrorRequested)
            {
                Logger.Exception(ex);
                // The error code and serialized error XML replace the normal output, so the caller
                // always gets a code and a document when errors are shown.
                using (ExceptionWriter writer = new ExceptionWriter(ex))
                {
                    res = writer.ErrorCode;
                    xmlOutput = writer.ToString();
                }
            }

            Logger.Result();
            return res;
        }

        /// <summary>
        /// Vrací xml s uživatelskými údaji pro službu z configuration souboru.
        /// </summary>
        /// <returns>Xml s uživatelskými údaji.</returns>
        public static XmlDocument GetUserXml()
        {
            // Builds a fixed user document with serverID 3, state cs and timeout 1500; nothing is
            // read from configuration despite the summary.
            XDocument inputXml = new XDocument(
                new XElement("config"));
            inputXml.Root.Add(
                new XElement("serverID", "3"));
            inputXml.Root.Add(
                new XElement("state", "cs"));
            inputXml.Root.Add(
                new XElement("timeout", 1500));
            return inputXml.ToXmlDocument();
        }

        /// <summary>
        /// Vrací xml se základními parametry pro připojení k serveru pro standalone službu z configuration souboru.
        /// </summary>
        /// <returns>Xml se základními parametry pro připojení k serveru.</returns>
        public static XmlDocument GetInitDistributor()
        {
            XDocument XmlConfig = new XDocument(
                new XElement("config"));
            // Only serverID comes from configuration, with "1" as the fallback when the key is
            // absent; the other connection values are constants.
            XmlConfig.Root.Add(
                new XElement(
                    "serverID",
                    ConfigHelper.LoadString("serverId", "1")));
            XmlConfig.Root.Add(
                new XElement("serverName", "127.0.0.1"));
            XmlConfig.Root.Add(
                new XElement("serverPort", "12343"));
            XmlConfig.Root.Add(
                new XElement("aisType", "CLICKBOX"));
            XmlConfig.Root.Add(
                new XElement("aisUrl", "//localhost/"));
            return XmlConfig.ToXmlDocument();
        }
    }
}
