using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;


namespace valvivex.bradelix.HttpSender
{
    /// <summary>
    /// Politika pre posudzovanie dôveryhodnosti certifikátov.
    /// </summary>
    [ComVisible(false), System.ComponentModel.Description("Politika pre posudzovanie dôveryhodnosti certifikátov.")]
    [ClassInterface(ClassInterfaceType.None)]
    class ServerCertificatePolicy : IServerCertificatePolicy, IDisposable
    {

        /// <summary>
        /// Určuje či sa bypass validacia služby.(Pozor ! Len pre testovanie, produkcia !!!)
        /// </summary>
        public bool BypassCertificateValidation { get; set; }

        /// <summary>
        /// Pridá nový certifikát do zoznamu dôveruhodných.
        /// </summary>
        /// <param name="thumbprint">Hash vydavateľa certifikátu.</param>
        /// <exception cref="System.ArgumentNullException">Argument 'thumbprint' je null alebo prázdny.</exception>
        /// <exception cref="System.Security.SecurityException">Nedostatočné oprávnenia pre volanie metódy.</exception>
        public void AddTrustedCertThumbprint(string thumbprint)
        {
            // An empty string is rejected just like null.
            if (string.IsNullOrEmpty(thumbprint))
                throw new ArgumentNullException("thumbprint");

            TrustedCertThumbprints.Add(thumbprint);
        }

        /// <summary>
        /// Posledný certifikát použitý v poslednej požiadavke.
        /// </summary>
        /// <exception cref="System.Security.SecurityException">Nedostatočné oprávnenia pre volanie metódy.</exception>
        public X509Certificate2 LastServerCertificate { get; private set; }

        /// <summary>
        /// Posledný certifikát použitý v poslednej požiadavke.
        /// </summary>
        /// <exception cref="System.Security.SecurityException">Nedostatočné oprávnenia pre volanie metódy.</exception>

        X509Certificate IServerCertificatePolicy.LastServerCertificate => LastServerCertificate;

        internal bool Validate(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {

            // Use LastServerCertificate
            byte[] data = certificate?.GetRawCertData();
            // The last certificate is recorded before any decision, so it is set even when
            // validation fails.
            if (data != null)
                LastServerCertificate = new X509Certificate2(data);

            // Bypass validation
            if (BypassCertificateValidation)
                return true;

            // Allow Trusted Hashes
            var hash = certificate?.GetCertHashString();
            // A thumbprint on the trusted list is accepted even when chain or name errors exist;
            // the comparison ignores case, and a null hash matches only a null entry.
            if (TrustedCertThumbprints.Contains(hash, StringComparer.OrdinalIgnoreCase))
                return true;

            // Normal Validation 
            return (sslPolicyErrors == SslPolicyErrors.None);
        }

        #region Fields

        private List<string> TrustedCertThumbprints { get; } = new List<string>();

        #endregion

        #region Dispose

        public void Dispose()
        {
            this.TrustedCertThumbprints.Clear();
        }

        #endregion

    }
}
