/*
 * Server settings whose target host and URL template are chosen by a server id read from the user
 * XML. The constructors store the user document and apply fixed credentials and wait-form texts,
 * and Dispose clears the document before disposing the base.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using valvivex.Tools.RestTools;
using System.Xml;

namespace valvivex.isin
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4BB2DD69-B5EF-4A7E-97A6-03E704A2EA4C")]
    public class KsrzisServerSettings : ServerSettingsCustom, IDisposable
    {
        /// <summary>
        /// Cache for ServerID, where 0 means the id has not been resolved yet.
        /// </summary>
        private int serverID { get; set; }

        public override int ServerID
        {
            get
            {
                int tmp;
                // Example: serverid "3" gives 3. A missing or non-numeric value, or no user XML,
                // gives -1, which then stays cached, while a parsed 0 is read again on every
                // access.
                if (serverID == 0) serverID = (XmlUser != null) ? Int32.TryParse(XmlUser.SelectSingleNode(".//*/serverid")?.InnerText, out tmp) ? tmp : -1 : -1;
                return serverID;
            }
        }

        public string VALVIVEXServerName => MainComStarter.Core.ServerName;
        public string VALVIVEXServerPort => MainComStarter.Core.ServerPort;

        public override string TargetServerName
        {
            get
            {
                // Id 1 selects the first fixed host, 3 and -3 select the host and port from
                // MainComStarter.Core, and every other id selects the second fixed host.
                switch (ServerID)
                {
                    case 1: return "https://eregws.ksrzis.cz/";
                    case -3:
                    case 3: return $"https://{VALVIVEXServerName}:{VALVIVEXServerPort}";
                    case -2:
                    case 0:
                    case 2:
                    default: return "https://eregws2.ksrzis.cz/";
                }
            }
        }

        public override string Url
        {
            get
            {
                // The doubled braces keep {0} and {1} as placeholders for later formatting. For 3
                // and -3 the template skips {0} and puts {1} under /isin/, and every other id uses
                // host/{0}/{1}.
                switch (ServerID)
                {
                    case -1:
                    case 1:
                    case -99:
                        return $"{TargetServerName}/{{0}}/{{1}}";
                    case -3:
                    case 3:
                        return $"https://{VALVIVEXServerName}:{VALVIVEXServerPort}/isin/{{1}}";
                    default:
                        return $"{TargetServerName}/{{0}}/{{1}}";
                }
            }
        }


        private void Inicialize()
        {
            Uzivatel = "api.user";
            Heslo = "<password>";
            WaitFormCaption = "Komunikace s eregws.ksrzis.cz.";
            WaitFormDetailMessage = "Probíhá komunikace se servery eregws.ksrzis.cz";
            UseApiKey = false;
            UseSslCertificate = false;
            serverCertPolicy.BypassCertificateValidation = false;
        }

        public KsrzisServerSettings(XmlDocument userXml)
        {
            XmlUser = userXml;
            Inicialize();
        }

        public KsrzisServerSettings(string userXml)
        {
            // A null or empty string is rejected before any parsing, so Inicialize runs only after
            // the document has loaded.
            if (!String.IsNullOrEmpty(userXml))
            {
                XmlUser = new XmlDocument();
                XmlUser.LoadXml(userXml);
                Inicialize();
            }
            else
            {
                throw (new ArgumentNullException("Parametr 'userXml' nemůže být prázdný"));
            }
        }

        /// <summary>
        /// IDisposable is listed again on this class, so using blocks reach this method, while a
        /// call through a ServerSettingsCustom reference runs only the base Dispose.
        /// </summary>
        public new void Dispose()
        {
            XmlUser?.RemoveAll();
            XmlUser = null;
            base.Dispose();
        }
    }

}
