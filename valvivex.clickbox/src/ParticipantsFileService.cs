/*
 * Fetches the participants directory as XML as soon as an instance is constructed. The given user
 * XML, or a built-in default config when none is given, drives a SendersFaktory for
 * participants-file. A JSON body with the language code is then POSTed. The XML response is stored
 * in ParticipandDirectoryXml and the send result goes to ErrorCode.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.clickbox.Communication;
using valvivex.clickbox.Tools;

using valvivex.logger;
using valvivex.clickbox.logger;
using Newtonsoft.Json.Linq;

using valvivex.Tools.Xml;


namespace valvivex.clickbox
{
    [ComVisible(false)]
    public class ParticipantsFileService
    {
        /// <summary>
        /// Holds what Send returns: the sender's result code, or -1 when an exception occurred
        /// before that code was obtained.
        /// </summary>
        public int? ErrorCode { get; private set; }
        public XmlDocument ParticipandDirectoryXml { get; private set; } = new XmlDocument();
        private XmlDocument userXml;

        public ParticipantsFileService() : this(null)
        {
        }

        public ParticipantsFileService(XmlDocument userXml)
        {
            this.userXml = userXml;

            if (this.userXml == null)
            {
                this.userXml = StandAloneUserXml();
            }

            ErrorCode = Send();
        }

        /// <summary>
        /// Default config used when no user XML is given, with serverID 3, state cs and a 1500
        /// timeout.
        /// </summary>
        private XmlDocument StandAloneUserXml()
        {

            var Doc = new System.Xml.Linq.XDocument(
                new System.Xml.Linq.XElement("config")
                );
            Doc.Root.Add(new System.Xml.Linq.XElement("serverID", "3"));
            Doc.Root.Add(new System.Xml.Linq.XElement("state", "cs"));
            Doc.Root.Add(new System.Xml.Linq.XElement("timeout", 1500));

            return XmlTool.ToXmlDocument(Doc);
        }

        private int Send()
        {
            int theResult = -1;
            JObject tmpData = new JObject();

            try
            {
                using (SendersFaktory senderData = new SendersFaktory(userXml, "participants-file"))
                {

                    // The language is the first two characters of the server locale codes. A
                    // shorter value throws, which is logged below and leaves the result at -1.
                    tmpData.Add(new JProperty("language", senderData.serverSettings.ServerLocalCodes.Substring(0, 2)));

                    IRequestWriter writer = new DataFromJson(tmpData, false);

                    IResponse reader = new XmlResponseReader();

                    theResult = senderData.Send(writer, reader, RequestMethod.POST);
                    // If an exception interrupts the send, ParticipandDirectoryXml keeps its empty
                    // initial document.
                    ParticipandDirectoryXml = new Xml(senderData.Output);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, true);
            }
            finally
            {
                // Runs on both paths, so the JSON body is cleared even after an exception.
                tmpData?.RemoveAll();
            }


            Logger.Result(new LoggerParams("return", theResult.ToString()));
            return theResult;

        }


    }
}
