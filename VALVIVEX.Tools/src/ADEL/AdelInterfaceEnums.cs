using System.Collections.Generic;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Names of these members may be used as text when a request is built, so renaming them could
    /// change the wire values.
    /// </summary>
    internal enum TransferProtokol
    {
        HTTP,
        HTTPS
    }

    internal enum HttpMethod
    {
        POST,
        GET
    }

    /// <summary>
    /// The mixed case of the names is kept as is because a name may be emitted verbatim into a
    /// header.
    /// </summary>
    internal enum AutentificateMethod
    {
        NONE,
        basic,
        Bearer
    }

    /// <summary>
    /// Public, unlike the other enums in this file.
    /// </summary>
    public enum UserRoles
    {
        PHYSICIAN,
        NURSE,
        OTHER
    }

    /// <summary>
    /// Autentifikační údaje
    /// </summary>
    internal interface IAuthorization
    {
        /// <summary>
        /// typ autentifikace
        /// </summary>
        AutentificateMethod AutentificateMethod { get; set; }
        /// <summary>
        /// Autentifikační údaje
        /// </summary>
        string Credentials { get; set; }
        /// <summary>
        /// Autorizační hlavička
        /// </summary>
        string Autentification { get; set; }
        /// <summary>
        /// Autorizační token
        /// </summary>
        string Token { get; set; }
    }

    internal interface IWebRequestCore
    {
        /// <summary>
        /// The type of this property comes from an outside library.
        /// </summary>
        valvivex.lib.service.ILoginInfo G2 { get; set; }

        /// <summary>
        /// Typ AIS.
        /// </summary>
        string AisType { get; set; }

        /// <summary>
        /// Adresa serveru AIS.
        /// </summary>
        string AisUrl { get; set; }

        /// <summary>
        /// Acceptované typy
        /// </summary>
        string Accept { get; set; }
        /// <summary>
        /// Adresa, na které je server dostupný (například 169.254.1.1).
        /// </summary>
        string ServerName { get; set; }

        /// <summary>
        /// Port na který server odpovídá (defaultně 80 nebo 443).
        /// </summary>
        string ServerPort { get; set; }

        /// <summary>
        /// Autorizační příznak
        /// </summary>
        IAuthorization Authorization { get; set; }

        /// <summary>
        /// Adresa, na které je provoz dostupný.
        /// </summary>
        string BaseUrl { get; set; }

        /// <summary>
        /// Content typ
        /// </summary>
        string ContentType { get; set; }

        /// <summary>
        /// Data, která se budou odesílat v requestu.
        /// </summary>
        byte[] Data { get; set; }

        /// <summary>
        /// Hlavičky, které se odesílají v requestu
        /// </summary>
        IDictionary<string, string> Headers { get; set; }

        /// <summary>
        /// Metoda http requestu (POST|GET)
        /// </summary>
        HttpMethod Method { get; set; }

        /// <summary>
        /// Všechno, co je za hostname.
        /// Tedy: "/api/events/document".
        /// </summary>
        string RestUrl { get; set; }

        /// <summary>
        /// Počet ms, po které budeme čekat na odpověď.
        /// </summary>
        int Timeout { get; set; }

        /// <summary>
        /// Protokol: HTTP nebo HTTPS
        /// </summary>
        TransferProtokol Protokol { get; set; }

        /// <summary>
        /// Token pro zrušení requestu.
        /// </summary>
        System.Threading.CancellationTokenSource CancellationTokenSource { get; }

        /// <summary>
        /// Reguluje navazování SSL spojení pro dotazování na ADEL rozhraní.
        /// </summary>
        /// <param name="sender">Spojení.</param>
        /// <param name="certificate">Certifikát.</param>
        /// <param name="chain">Certifikační řetěz.</param>
        /// <param name="sslPolicyErrors">Chyby při validaci certifikátu.</param>
        /// <returns>Rozhoduje o tom, jestli se má v navazování SSL spojení pokračovat;
        /// false znamená, že se nemá pokračovat, což povede k tomu, že spojení nevznikne.</returns>
        bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors);
    }
}
