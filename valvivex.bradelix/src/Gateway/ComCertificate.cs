using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using valvivex.lib;
using valvivex.lib.Certificates;
using System;
using System.Dynamic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.Serialization;

namespace valvivex.bradelix.Gateway
{
    /// <summary>
    /// COM entry point for the host; each call uses a new service instance, and Dispose only sets a
    /// flag.
    /// </summary>
    [Guid("EF00D25F-8965-4032-93EE-BF1E0A0B4143")]
    [ComVisible(true)]
    public class ComCertificate : IDisposable
    {
        public bool Disposed { get; private set; } = false;

        public void Dispose()
        {
            if (Disposed) return;

            Disposed = true;
        }

        /// <summary>
        /// Metoda vyvolá zobrazení dialogu, ve kterém si uživatel lokálně vybere certifikát, který bude odeslán do AISu v podobě výstupního XML parametru
        /// </summary>
        /// <param name="dlgOwner">CisloOknaDlgOwner</param>
        /// <param name="pMessageXml">Vstupní XML ve formátu ICertificateSelector</param>
        /// <param name="pReturnXml">Výstupní XML ve formátu ICertificateDescriptor</param>
        [ComVisible(true)]
        public void SelectCertificateFromLocalStorageXml(int dlgOwner,
            System.Runtime.InteropServices.ComTypes.IStream pMessageXml,
            System.Runtime.InteropServices.ComTypes.IStream pReturnXml)
        {
            using (var service = new SelectCertificateService())
            {
                service.SelectCertificateFromLocalStorege(dlgOwner, pMessageXml, pReturnXml);
            }
        }

        /// <summary>
        /// Metoda vyvolá zobrazení dialogu, ve kterém si uživatel lokálně vybere certifikát,
        /// který bude odeslán do AISu v podobě v textové podobě jako vstupně výstupního parametru
        /// </summary>
        /// <param name="dlgOwner">CisloOknaDlgOwner</param>
        /// <param name="pMessageXml">Vstupní XML ve formátu ICertificateSelector</param>
        /// <param name="pReturnXml">Výstupní XML ve formátu ICertificateDescriptor</param>
        [ComVisible(true)]
        public void SelectCertificateFromLocalStoregeStr(int dlgOwner,
            string pMessageXml,
            out string pReturnXml)
        {
            using (var service = new SelectCertificateService())
            {
                service.SelectCertificateFromLocalStorege(dlgOwner, pMessageXml, out pReturnXml);
            }
        }


    }
}
