using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Modules;

    /// <summary>
    /// The asynchronous counterpart of the entry PSA facade. Each call starts a service and returns
    /// at once with an operation id instead of a response.
    /// </summary>
    [Guid("C9D3E7F2-4A1B-4C86-B5E8-6F2A0D4C8B15")]
    [ComVisible(true)]
    public class SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync
    {
        /// <summary>
        /// Hidden from COM; it marks whether Dispose has already run.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; } = false;

        /// <summary>
        /// This class owns no resources, so Dispose only sets the flag; it never cancels an
        /// operation that has already started.
        /// </summary>
        public void Dispose()
        {
            // Makes Dispose idempotent.
            if (Disposing)
                return;

            // Nothing here checks this flag, so the methods below can still start services after
            // Dispose.
            Disposing = true;
        }

        /*******************************************************************************************
        * Short:   Vyhledat vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::VyhledatXml
        * Desc:    Vyhledá vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        * Return:  Vrací řetězec s identifikátorem řízení operace.
        * Remarks: Provede požadavek na vyhledání vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public string VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // StartServiceAsync returns a handle, and ToString turns it into the identifier string
            // the COM client uses to follow the operation later.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_VYHLEDAT, config, pozadavek).ToString();
        }

        /*******************************************************************************************
        * Short:   Vyhledat vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::VyhledatStr
        * Desc:    Vyhledá vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        * Return:  Vrací řetězec s identifikátorem řízení operace.                                     (COM TypeLib: BSTR)
        * Remarks: Provede požadavek na vyhledání vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public String VyhledatStr(String config, String pozadavek)
        {
            // The BSTR input form of asynchronous search; it returns the same kind of identifier
            // as VyhledatXml.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_VYHLEDAT, config, pozadavek).ToString();
        }

        /*******************************************************************************************
        * Short:   Založit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::ZalozitXml
        * Desc:    Založí vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        * Return:  Vrací řetězec s identifikátorem řízení operace.
        * Remarks: Provede požadavek na založení vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public string ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Starts the asynchronous create and returns the operation identifier, not the
            // registry result.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZALOZIT, config, pozadavek).ToString();
        }

        /*******************************************************************************************
        * Short:   Založit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::ZalozitStr
        * Desc:    Založí vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        * Return:  Vrací řetězec s identifikátorem řízení operace.                                     (COM TypeLib: BSTR)
        * Remarks: Provede požadavek na založení vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public String ZalozitStr(String config, String pozadavek)
        {
            // The BSTR form of the asynchronous create; it uses the same ZALOZIT id.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZALOZIT, config, pozadavek).ToString();
        }

        /*******************************************************************************************
        * Short:   Změnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::ZmenitXml
        * Desc:    Změní vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        * Return:  Vrací řetězec s identifikátorem řízení operace.
        * Remarks: Provede požadavek na změnu vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public string ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Starts the asynchronous change; the result has to be fetched later using the
            // returned identifier.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZMENIT, config, pozadavek).ToString();
        }

        /*******************************************************************************************
        * Short:   Změnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::ZmenitStr
        * Desc:    Změní vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        * Return:  Vrací řetězec s identifikátorem řízení operace.                                     (COM TypeLib: BSTR)
        * Remarks: Provede požadavek na změnu vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public String ZmenitStr(String config, String pozadavek)
        {
            // The BSTR form of the asynchronous change.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZMENIT, config, pozadavek).ToString();
        }

        /*******************************************************************************************
        * Short:   Zneplatnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::ZneplatnitXml
        * Desc:    Zneplatní vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        * Return:  Vrací řetězec s identifikátorem řízení operace.
        * Remarks: Provede požadavek na zneplatnění vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public string ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Starts the asynchronous invalidate; only the identifier comes back here.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /*******************************************************************************************
        * Short:   Zneplatnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::ZneplatnitStr
        * Desc:    Zneplatní vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        * Return:  Vrací řetězec s identifikátorem řízení operace.                                     (COM TypeLib: BSTR)
        * Remarks: Provede požadavek na zneplatnění vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public String ZneplatnitStr(String config, String pozadavek)
        {
            // The BSTR form of the asynchronous invalidate.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /*******************************************************************************************
        * Short:   Zpochybnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::ZpochybnitXml
        * Desc:    Zpochybní vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        * Return:  Vrací řetězec s identifikátorem řízení operace.
        * Remarks: Provede požadavek na zpochybnění vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public string ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Starts the asynchronous dispute and returns the identifier string.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /*******************************************************************************************
        * Short:   Zpochybnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::ZpochybnitStr
        * Desc:    Zpochybní vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        * Return:  Vrací řetězec s identifikátorem řízení operace.                                     (COM TypeLib: BSTR)
        * Remarks: Provede požadavek na zpochybnění vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public String ZpochybnitStr(String config, String pozadavek)
        {
            // The BSTR form of the asynchronous dispute.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /*******************************************************************************************
        * Short:   Obnovit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::ObnovitXml
        * Desc:    Obnoví vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        * Return:  Vrací řetězec s identifikátorem řízení operace.
        * Remarks: Provede požadavek na obnovení vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public string ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Starts the asynchronous restore; its id is paired with ObnovitStr.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_OBNOVIT, config, pozadavek).ToString();
        }

        /*******************************************************************************************
        * Short:   Obnovit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync::ObnovitStr
        * Desc:    Obnoví vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        * Return:  Vrací řetězec s identifikátorem řízení operace.                                     (COM TypeLib: BSTR)
        * Remarks: Provede požadavek na obnovení vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public String ObnovitStr(String config, String pozadavek)
        {
            // The BSTR form of the asynchronous restore, which returns the operation identifier.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_OBNOVIT, config, pozadavek).ToString();
        }
    }
}
