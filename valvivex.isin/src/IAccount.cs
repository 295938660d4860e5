using valvivex.Tools;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.isin
{
    /// <summary>
    /// Interface ServerSettings - ke stazeni zdarma, pouzit jen jako priklad implementace
    /// </summary>
    [ComVisible(false)]
    [Guid("01366DD4-CEFC-4F18-BB82-85DD7DA9037F")]
    public interface IServerSettings
    {
        /// <summary>Jmeno pro prihlaseni k serveru VALVIVEX Server DMZ.</summary>
        string Uzivatel { get; }
        /// <summary>Heslo pro prihlaseni k serveru VALVIVEX Server DMZ.</summary>
        string Heslo { get; }

        /// <summary>Pokud se nastavi na true, bude se pro ověřování komunikace použíát API Klíč místo hesla.</summary>
        bool UseApiKey { get; }
        /// <summary>API Klíč pro ověřování komunikace proti serveru VALVIVEX Server DMZ.</summary>
        string ApiKey { get; }

        /// <summary>Maximalni doba cekani na odpoved HTTPS serveru.</summary>
        int TimeOut { get; }
        /// <summary>Nazev HttpHeaderu pro předávání API klíče serveru VALVIVEX Server DMZ. Typicky se používá "x-api-key", ale někdy potřebují i jinou hlavičku.</summary>
        string ApiKeyHeaderName { get; }

        /// <summary>Trvaly nastavitelny jmeno serveru (typicky se pouziva na vyhodnocovani, co vsechno mame v appInstanciosDictionary pro prihlaseni).</summary>
        string TargetServerName { get; }

        /// <summary>Pokud je true, pak se posila client certificated protistrane v adrese _url</summary>
        bool UseSslCertificate { get; }

        /// <summary>
        /// Certificate used for the client side when UseSslCertificate is true.
        /// </summary>
        ICertificateInfo SslClientCertificate { get; }

        /// <summary>
        /// The property is typed by ServerCertificatePolicy, not by the IServerCertificatePolicy
        /// interface below.
        /// </summary>
        ServerCertificatePolicy serverCertPolicy { get; }

        /// <summary>
        /// Returns a bool, so an implementation can report whether the wait form was shown.
        /// </summary>
        bool ShowWaitForm();
        /// <summary>
        /// Its signature matches RemoteCertificateValidationCallback, so an implementation can be
        /// assigned as the TLS server-certificate validation callback.
        /// </summary>
        bool ServerCertificateValidation(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors);

        /// <summary>
        /// ID serveru v VALVIVEX Serveru, pokud je nastaveno na 0, pak je aplikace napojena pomoci přímého přihlášení na eReceptovou bránu
        /// </summary>
        int ServerID { get; }
        /// <summary>
        /// URL serveru VALVIVEX Server DMZ - pokud není naplněno a je zároveň ServerID>0, pak je nejprve odeslán požadavek na server na DRD
        /// </summary>
        string Url { get; }
        /// <summary>
        /// Nazev WaitFormu
        /// </summary>
        string WaitFormCaption { get; }
        /// <summary>
        /// Poznamka k WaitFormu
        /// </summary>
        string WaitFormDetailMessage { get; }

        /// <summary>
        /// Logicky nazev AISu pouzivajiciho API NRPZS
        /// </summary>
        string AisType { get; }
    }

    /// <summary>
    /// Holds the values that select a client certificate; Pin is kept together with them.
    /// </summary>
    [ComVisible(false)]
    [Guid("A8F8D78A-630C-41E9-AAB4-18DF7351361E")]
    public interface ICertificateInfo
    {
        /// <summary>
        /// Hash of the certificate as text.
        /// </summary>
        string HashString { get; }
        /// <summary>
        /// Issuer and SerialNumber together identify a certificate without its hash.
        /// </summary>
        string Issuer { get; }
        string SerialNumber { get; }
        /// <summary>
        /// Secret for the certificate's key. Keep it out of logs.
        /// </summary>
        string Pin { get; }
    }

    /// <summary>
    /// Politika pre posudzovanie dôveryhodnosti certifikátov.
    /// </summary>
    [ComVisible(false)]
    [Guid("54A1A568-7CA5-4DBA-AA5A-A0861D8D8A38")]
    [Description("Politika pre posudzovanie dôveryhodnosti certifikátov.")]
    public interface IServerCertificatePolicy
    {
        /// <summary>
        /// Ak sa nastaví na true, budú sa ignorovať všetky chyby certifikátov servera pre všetky spojenia, riadené touto politikou.
        /// </summary>
        [Description("Ak sa nastaví na true, budú sa ignorovať všetky chyby certifikátov servera pre všetky spojenia, riadené touto politikou.")]
        bool BypassCertificateValidation { get; set; }

        /// <summary>
        /// Pridá odtlačok certifikátu medzi dôveryhodné certifikáty.
        /// </summary>
        [Description("Pridá odtlačok certifikátu medzi dôveryhodné certifikáty.")]
        void AddTrustedCertThumbprint(string thumbprint);

        /// <summary>
        /// Vráti posledný certifikát servera posudzovaný pomocou tejto politiky.
        /// </summary>
        [Description("Vráti posledný certifikát servera posudzovaný pomocou tejto politiky.")]
        X509Certificate LastServerCertificate { get; }
    }
}
