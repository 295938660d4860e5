/*
 * Holds the base communication settings: API key, credentials, timeout, client SSL certificate,
 * server certificate check and the wait-form choice. The certificate details and the wait-form
 * choice are read from XmlUser, which passes through XmlHelper.TagNameToLower when it is set; the
 * lookups here use lowercase element names. Derived classes fill the protected setters and must
 * override TargetServerName, ServerID and Url, whose base versions throw. Dispose drops the
 * certificate policy, so validation falls back to the plain SSL error check.
 */
using System;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using valvivex.isin.Tools.XmlHelper;
using valvivex.Tools;

namespace valvivex.isin
{
    /// <summary>
    /// Jednoducha trida ktera slouzi jako nastaveni komunikace
    /// (autentizace, port, vyprseni timeoutu, pripadna zprava v cekejici VF)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ServerSettingsCustom : IServerSettings, IDisposable
    {
        public bool UseApiKey { get; protected set; }
        public string ApiKey { get; protected set; }
        public string ApiKeyHeaderName { get; protected set; }

        /// <summary>
        /// Built lazily on first access and then cached. Later changes to XmlUser do not update it.
        /// </summary>
        private CertificateInfo sslClientCertificate { get; set; }
        public ICertificateInfo SslClientCertificate
        {
            get
            {
                // When UseSslCertificate is false, the field is returned as it is, which is null
                // unless it was built earlier.
                if (UseSslCertificate && sslClientCertificate is null)
                {
                    sslClientCertificate = new CertificateInfo();

                    if (XmlUser != null)
                    {
                        sslClientCertificate.Issuer = (XmlUser.SelectSingleNode(".//*/sslcertifikat/issuer") != null)
                            ? XmlUser.SelectSingleNode(".//*/sslcertifikat/issuer").InnerText.Replace("&quot;", "\"")
                            : "";

                        sslClientCertificate.SerialNumber =
                            (XmlUser.SelectSingleNode(".//*/sslcertifikat/serialnumber") != null)
                                ? XmlUser.SelectSingleNode(".//*/sslcertifikat/serialnumber").InnerText
                                : "";

                        // The hash is uppercased, so "ab12" is stored as "AB12".
                        sslClientCertificate.HashString =
                            (XmlUser.SelectSingleNode(".//*/sslcertifikat/hash") != null)
                                ? XmlUser.SelectSingleNode(".//*/sslcertifikat/hash").InnerText.ToUpper()
                                : "";
                    }
                }
                return sslClientCertificate;
            }
        }

        public string Uzivatel { get; protected set; } = "";

        public string Heslo { get; protected set; } = "";

        /// <summary>
        /// Defaults to 60 * 1000 = 60000.
        /// </summary>
        public int TimeOut { get; protected set; } = 60 * 1000;

        /// <summary>
        /// Defaults to true, so SslClientCertificate is built unless a derived class turns this
        /// off.
        /// </summary>
        public bool UseSslCertificate { get; protected set; } = true;

        public ServerCertificatePolicy serverCertPolicy { get; protected set; } = new ServerCertificatePolicy();

        /// <summary>
        /// Accessing this property without an override throws NotImplementedException, and the same
        /// applies to ServerID and Url.
        /// </summary>
        public virtual string TargetServerName => throw new NotImplementedException();

        public virtual int ServerID => throw new NotImplementedException();

        public virtual string Url => throw new NotImplementedException();

        public string WaitFormCaption { get; protected set; }

        public string WaitFormDetailMessage { get; protected set; }

        public string AisType { get; set; }

        private XmlDocument _xmlUser;
        public XmlDocument XmlUser
        {
            get
            {
                return _xmlUser;
            }
            protected set
            {
                // Every assignment is normalized before storage, and the XPaths in this class
                // depend on that.
                _xmlUser = XmlHelper.TagNameToLower(value);
            }
        }

        public bool Disposing { get; private set; }

        public ServerSettingsCustom()
        {
        }

        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
            // After this, ServerCertificateValidation accepts a server only when there are no SSL
            // policy errors.
            if (serverCertPolicy != null)
                serverCertPolicy = null;
        }

        /// <summary>
        /// Metoda pro validaci certifikatu po SSL komunikaci
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <returns></returns>
        public bool ServerCertificateValidation(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // With no policy, only a certificate that has no SSL policy errors is accepted.
            if (serverCertPolicy is null)
                return sslPolicyErrors == SslPolicyErrors.None;

            return serverCertPolicy.Validate(sender, certificate, chain, sslPolicyErrors);
        }

        /// <summary>
        /// Metoda pro vrácení informace, zda bude blokována GUI dlouho trvající akcí nebo ne (getWaitform)
        /// </summary>
        /// <returns></returns>
        public bool ShowWaitForm()
        {
            bool show = false;

            XmlNode elem = XmlUser?.SelectSingleNode(".//*/waitform");
            if (XmlUser != null && (elem != null))
            {
                // In the old form the waitform text itself is the flag, as in
                // <waitform>True</waitform>, which gives true. In the new form the show child
                // decides. If only delayMilisec is present, the result is false.
                if (elem.SelectSingleNode("show") == null && elem.SelectSingleNode("delayMilisec") == null) //stary zpusob
                {
                    show = (new[] { "1", "true" }).Contains(elem.InnerText.ToLower());
                }
                else if (elem.SelectSingleNode("show") != null)
                {
                    show = (new[] { "1", "true" }).Contains(elem.SelectSingleNode("show")?.InnerText.ToLower());
                }
            }

            return show;
        }
    }
}
