using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.Tools
{
    /// <summary>
    /// Politika pro posuzování důvěryhodnosti certifikátů s možností nastavit důvěryhodný otisk certifikátu.
    /// </summary>
    [ComVisible(false)]
    [Description("Politika pre posudzovanie dôveryhodnosti certifikátov.")]
    [Guid("169F87B6-3D8C-49E1-99EB-B794322508D7")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ServerCertificatePolicy : isin.IServerCertificatePolicy
    {
        /// <summary>
        /// Entries are never null or empty because AddTrustedCertThumbprint rejects them.
        /// Duplicates are kept, which does not change the result of Validate.
        /// </summary>
        private List<string> TrustedCertThumbprints { get; } = new List<string>();
        /// <summary>
        /// Při hodnotě true jsou všechny certifikáty služebníka považovány za důvěryhodné, ve výchozím stavu je to hodnota false.
        /// </summary>
        public bool BypassCertificateValidation { get; set; }
        /// <summary>
        /// Přidá otisk certifikátu jako důvěryhodný.
        /// </summary>
        /// <param name="thumbprint">Otisk důvěryhodného certifikátu.</param>
        public void AddTrustedCertThumbprint(string thumbprint)
        {
            // An empty string is rejected the same way as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(thumbprint))
            {
                throw new ArgumentNullException(nameof(thumbprint));
            }
            TrustedCertThumbprints.Add(thumbprint);
        }
        /// <summary>
        /// Poslední certifikát serveru, hodnota je přístupna až po volání metody Validate.
        /// </summary>
        public X509Certificate2 LastServerCertificate { get; private set; }
        /// <summary>
        /// Poslední certifikát serveru, hodnota je přístupna až po volání metody Validate.
        /// </summary>
        X509Certificate isin.IServerCertificatePolicy.LastServerCertificate
        {
            get => this.LastServerCertificate;
        }
        /// <summary>
        /// Metoda ověřující platnost certifikátu služebníka, kterou lze doplnit otiskem důvěryhodného certifikátu. 
        /// V případě přepnutí proměnné <see cref="BypassCertificateValidation">BypassCertificateValidation</see> na true jsou všechny certifikáty považovány za důvěryhodné.
        /// </summary>
        /// <param name="sender">Parametr se shoduje s argumentem sender delegáta RemoteCertificateValidationCallback.</param>
        /// <param name="certificate">Certifikát služebníka použitý pro tvorbu šifrovaného spojení.</param>
        /// <param name="chain">Certifikační cesta certifikační autority k certifikátu služebníka.</param>
        /// <param name="sslPolicyErrors">Případní chyba ověřování certifikátu služebníka.</param>
        /// <returns>Pokud je certifikát služebníka uznán jako důvěryhodný, vrací true, jinak false.</returns>
        public bool Validate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Certifikát je důvěryhodný, pokud se jeho otisk shoduje s některým z nastavených otisků
            // nebo pokud jeho ověření v OS proběhlo bez chyb.
            byte[] certData = certificate?.GetRawCertData();
            // The certificate is copied before the bypass check, so LastServerCertificate is set
            // even when validation is bypassed. A null certificate leaves the previous value in
            // place.
            if (certData != null)
            {
                this.LastServerCertificate = new X509Certificate2(certData);
            }
            if (this.BypassCertificateValidation)
            {
                return true;
            }
            // This is the uppercase hex SHA-1 hash of the certificate. It is null when there is no
            // certificate, and null never matches a stored entry.
            string certHash = certificate?.GetCertHashString();
            // A matching thumbprint is accepted despite any chain or name errors, and the
            // comparison ignores case. Without a match, the certificate is accepted only when the
            // OS reported no policy errors.
            return TrustedCertThumbprints.Contains(certHash, StringComparer.OrdinalIgnoreCase)
                || sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
