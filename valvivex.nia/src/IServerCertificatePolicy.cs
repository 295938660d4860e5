using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.nia
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IServerCertificatePolicy
    {
        /// <summary>
        /// Metoda pridani thumbprintu do dovery.
        /// </summary>
        /// <param name="thumbprint"></param>
        [Description("Pridá odtlačok certifikátu medzi dôveryhodné certifikáty.")]
        void AddTrustedCertThumbprint(string thumbprint);
        /// <summary>
        /// Metoda vrací poslední posuzovaný certifikát serveru.
        /// </summary>
        [Description("Vráti posledný certifikát servera posudzovaný pomocou tejto politiky.")]
        X509Certificate LastServerCertificate { get; }
        /// <summary>
        /// Pokud se nastaví na true, všechny chyby certifikátu serveru jsou ignorovány.
        /// </summary>
        [Description("Ak sa nastaví na true, budú sa ignorovať všetky chyby certifikátov servera pre všetky spojenia, riadené touto politikou.")]
        bool BypassCertificateValidation { get; set; }
    }
}
