using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace valvivex.Tools
{
    /// <summary>
    /// Politika pre posudzovanie dôveryhodnosti certifikátov.
    /// </summary>
    [GuidAttribute("54A1A568-7CA5-4DBA-AA5A-A0861D8D8A38"),
    ComVisible(false),
    Description("Politika pre posudzovanie dôveryhodnosti certifikátov.")]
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
