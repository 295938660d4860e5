/*
 * Describes a request to the NIA service, filled from a user XML document, for Sender to send
 * through IServerRequest. ServerId, read once in the constructor, selects the base URL. Timeout
 * and Token are read from the XML each time they are used. The client certificate is identified
 * either by hash or by issuer and serial number.
 */
using System;
using System.Text;
using valvivex.nia.extended;
using System.Runtime.InteropServices;
using valvivex.nia.logger;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.nia
{
    [ComVisible(false)]
    public class SuklNiaTenant : IServerRequest, IDisposable
    {
        private Xml xmlUser;

        /// <summary>
        /// Milliseconds; used only when the XML has no Timeout element.
        /// </summary>
        private int _timeout = 10000;

        public string Url
        {
            get
            {
                // -1 is the test service, and 3, -2 and -3 are built from ModulCore. Any other id,
                // including the default 1, uses the production URL. Each read creates and disposes
                // a new ModulCore.
                switch (ServerId)
                {
                    case -1:
                        return "https://testnia.sukl.cz/nia/ext/v1/";
                    case 3:
                    case -2:
                    case -3:
                        using (ModulCore core = new ModulCore(ComStarter.InitializeDoc))
                        {
                            return String.Format("https://{0}:{1}/sukl/nia/", core.ServerName, core.ServerPort);
                        }
                    default:
                        return "https://nia.sukl.cz/nia/ext/v1/";
                }
            }
        }
        public string ApiMethod { get; set; }
        public ServerCertificatePolicy ServerCertPolicy { get; private set; }
        /// <summary>
        /// Basic credentials are "name:password" as ISO-8859-1 bytes, Base64-encoded.
        /// </summary>
        public string ValvivexAuthorization => Convert.ToBase64String(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes("<username>" + ":" + "<password>"));
        public int ServerId { get; private set; }
        /// <summary>
        /// The setter changes only the fallback, so a Timeout element in the XML still wins.
        /// </summary>
        public int Timeout { get { return xmlUser.SelectSingleInt("Timeout", _timeout).Value; } set { _timeout = value; } }
        public RequestMethod RequestMethod { get; set; } = RequestMethod.POST;
        public IRequestWriter DataWriter
        {
            get;
            set;
        }

        public int ErrorCode { get; set; }
        public ICertificateInfo Certificate { get; set; }

        SenderResponse IServerRequest.Response { get; set; }

        /// <summary>
        /// Null when there is no document, including after Dispose.
        /// </summary>
        public string Token { get { return xmlUser?.SelectSingleValue("NiaToken"); } }

        public SuklNiaTenant(Xml xmlUser)
        {
            Logger.Method();

            this.xmlUser = xmlUser;

            // Defaults to 1, which Url maps to production.
            ServerId = xmlUser?.SelectSingleInt("ServerID", 1) ?? 1;
            // A hash takes precedence; issuer and serial are used only when both are present. With
            // neither, Certificate stays null and Sender refuses https URLs.
            if (xmlUser.DocumentElement.SelectSingleNode("SSLCertifikat/Hash") != null)
            {
                Certificate = new CertificateInfo
                {
                    HashString = xmlUser.SelectSingleValue("SSLCertifikat/Hash"),
                };
            }
            else if (xmlUser.DocumentElement.SelectSingleNode("SSLCertifikat/Issuer") != null && xmlUser.DocumentElement.SelectSingleNode("SSLCertifikat/SerialNumber") != null)
            {
                Certificate = new CertificateInfo
                {
                    Issuer = xmlUser.SelectSingleValue("SSLCertifikat/Issuer"),
                    SerialNumber = xmlUser.SelectSingleValue("SSLCertifikat/SerialNumber"),
                };
            }
            Logger.Result();
        }

        public void Dispose()
        {
            ServerCertPolicy = null;
            xmlUser = null;
        }
    }
}
