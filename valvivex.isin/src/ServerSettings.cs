/*
 * Derives server settings from the user XML. The server ID is read lazily from a serverid element
 * and selects both the base address and the URL template that RequestSettings.GetUrl formats. The
 * constructors store the XML and then set fixed credentials, wait-dialog texts and a timeout read
 * from a timeout element, defaulting to 60000. The isinUrl application setting, when present,
 * overrides the public base address for every server other than 3 and -3.
 */
using valvivex.isin.Tools;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.isin
{
    /// <summary>
    /// Slouží pro definování nastavení ServerSettings klidně lze dědit.
    /// </summary>
    [ComVisible(false), Guid("4BB2DD69-B5EF-4A7E-97A6-03E704A2EA4C"), ClassInterface(ClassInterfaceType.None)]
    public class ServerSettings : ServerSettingsCustom, IDisposable
    {
        /// <summary>
        /// Zero serves as "not read yet", so the value is cached after the first read unless the
        /// XML itself yields 0, in which case it is read again on each access.
        /// </summary>
        private int serverID { get; set; }

        public override int ServerID
        {
            get
            {
                if (serverID == 0)
                    serverID = (XmlUser != null && int.TryParse(XmlUser.SelectSingleNode(".//*/serverid").InnerText, out int itmp)) ? itmp : -1;

                return serverID;
            }
        }

        public string VALVIVEXServerName => ComMainStarter.Core.ServerName;

        public string VALVIVEXServerPort => ComMainStarter.Core.ServerPort;

        public override string TargetServerName
        {
            get
            {
                string StandardUrl = System.Configuration.ConfigurationManager.AppSettings["isinUrl"];
                // ID 1 targets the production API, 3 and -3 the VALVIVEX host, and every other ID,
                // including -1, the test API.
                switch (ServerID)
                {
                    case 1:
                        return StandardUrl ?? "https://api.uzis.cz";
                    case -3:
                    case 3:
                        // Servers 3 and -3 point to the configured VALVIVEX host and port instead
                        // of the public API.
                        return $"https://{VALVIVEXServerName}:{VALVIVEXServerPort}";
                    case -2:
                    case 0:
                    default:
                        return StandardUrl ?? "https://apitest.uzis.cz";
                }
            }
        }

        /// <summary>
        /// Vrati URL adresu kde bezi pozadovana sluzba
        /// </summary>
        public override string Url
        {
            get
            {
                switch (ServerID)
                {
                    default:
                        return TargetServerName + "/{0}/{1}";
                    case -1:
                    case 1:
                        return TargetServerName + "/{0}/{1}";
                    case -3:
                    case 3:
                        return $"https://{VALVIVEXServerName}:{VALVIVEXServerPort}/isin/{{0}}/{{1}}";

                }
            }
        }

        /// <summary>
        /// Konstruktor očekaává nastavení XMLDocument nastavení serveru
        /// </summary>
        /// <param name="userXml">Objekt XmlDocument</param>
        public ServerSettings(XmlDocument userXml)
        {
            base.XmlUser = userXml;
            Inicialize();
        }

        /// <summary>
        /// Konstruktor očekaává nastavení jako řetězec
        /// </summary>
        /// <param name="userXml">Řetezcové nastavení XML</param>
        public ServerSettings(string userXml)
        {

            // Null or empty text throws before any XML is parsed, so Inicialize never runs without
            // a document in this constructor.
            if (!String.IsNullOrEmpty(userXml))
            {
                XmlUser = new XmlDocument();
                XmlUser.LoadXml(userXml);
                Inicialize();
            }
            else
                throw new ArgumentNullException("Parametr 'userXml' nemůže být prázdný");
        }

        /// <summary>
        /// Inicializace ServerSettings.
        /// Nastaví defaultní hodnoty - jak muže být
        /// </summary>
        private void Inicialize()
        {
            Uzivatel = "valvivex.isin";                          //| Pouziti ad hoc!            
            Heslo = "<password>";
            WaitFormCaption = "Probíhá komunikace ...";        //|  Pouze nastavení WaitForm
            WaitFormDetailMessage = "Data jsou odesílány na server ÚZISu.";
            // Inicialize expects XmlUser to be set, since SelectSingleNode is called on it
            // directly.
            XmlNode timeoutNode = XmlUser.SelectSingleNode(".//*/timeout");
            // A missing node falls back to 60000, which Senders passes to RequestTimeout as the
            // default in milliseconds; a timeout node supplies its own number instead, if
            // Helper.ToInt yields one.
            TimeOut = (timeoutNode != null ? Helper.ToInt(timeoutNode.InnerText, null) : null).GetValueOrDefault(60000);

        }

        public void Dispose()
        {
            // The cached serverID survives Dispose, so ServerID keeps returning the value read
            // before.
            XmlUser.RemoveAll();
            XmlUser = null;
            base.Dispose();
        }




    }
}
