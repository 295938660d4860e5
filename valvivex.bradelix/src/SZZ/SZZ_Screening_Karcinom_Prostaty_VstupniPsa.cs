using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Modules;

    /// <summary>
    /// COM facade for the entry PSA exam. It mirrors the urology facade, but every method routes to
    /// the VSTUPNI_PSA service ids.
    /// </summary>
    [Guid("5B2E8F1A-7C4D-4E93-A6B2-3D9F0E5C1A78")]
    [ComVisible(true)]
    public class SZZ_Screening_Karcinom_Prostaty_VstupniPsa
    {
        /// <summary>
        /// Kept out of COM; it exists only to make Dispose idempotent.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; } = false;

        /// <summary>
        /// Marks itself as disposed first and then disposes the nested async facade once.
        /// </summary>
        public void Dispose()
        {
            // A second call exits here without touching Async.
            if (Disposing)
                return;

            // The flag is set before Async.Dispose, so an exception thrown there still leaves this
            // object marked as disposed.
            Disposing = true;
            // Throws NullReferenceException if a client has replaced Async with null, because the
            // setter is public.
            Async.Dispose();
        }

        /*******************************************************************************************
        * Short:   Vyhledat vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::VyhledatXml
        * Desc:    Vyhledá vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        *          response  - Odpověď služby                   (COM TypeLib: IStream*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).
        * Remarks: Provede požadavek na vyhledání vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // The search operation, synchronous over IStream. It returns 0 on success or an error
            // code, and the result is written into the response stream.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_VYHLEDAT, config, pozadavek, response);
        }

        /*******************************************************************************************
        * Short:   Vyhledat vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::VyhledatStr
        * Desc:    Vyhledá vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
        * Remarks: Provede požadavek na vyhledání vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int VyhledatStr(String config, String pozadavek, out String response)
        {
            // The string form of search; the out response comes from StartService.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_VYHLEDAT, config, pozadavek, out response);
        }

        /*******************************************************************************************
        * Short:   Založit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::ZalozitXml
        * Desc:    Založí vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        *          response  - Odpověď služby                   (COM TypeLib: IStream*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).
        * Remarks: Provede požadavek na založení vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // The create operation for entry PSA; ZalozitStr must use the same service id.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZALOZIT, config, pozadavek, response);
        }

        /*******************************************************************************************
        * Short:   Založit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::ZalozitStr
        * Desc:    Založí vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
        * Remarks: Provede požadavek na založení vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int ZalozitStr(String config, String pozadavek, out String response)
        {
            // The string form of create; it reports failure only through the returned code.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZALOZIT, config, pozadavek, out response);
        }

        /*******************************************************************************************
        * Short:   Změnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::ZmenitXml
        * Desc:    Změní vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        *          response  - Odpověď služby                   (COM TypeLib: IStream*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).
        * Remarks: Provede požadavek na změnu vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // The change operation, sharing the ZMENIT id with ZmenitStr.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZMENIT, config, pozadavek, response);
        }

        /*******************************************************************************************
        * Short:   Změnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::ZmenitStr
        * Desc:    Změní vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
        * Remarks: Provede požadavek na změnu vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int ZmenitStr(String config, String pozadavek, out String response)
        {
            // The string form of change.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZMENIT, config, pozadavek, out response);
        }

        /*******************************************************************************************
        * Short:   Zneplatnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::ZneplatnitXml
        * Desc:    Zneplatní vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        *          response  - Odpověď služby                   (COM TypeLib: IStream*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).
        * Remarks: Provede požadavek na zneplatnění vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // The invalidate operation, which uses its own ZNEPLATNIT id.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZNEPLATNIT, config, pozadavek, response);
        }

        /*******************************************************************************************
        * Short:   Zneplatnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::ZneplatnitStr
        * Desc:    Zneplatní vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
        * Remarks: Provede požadavek na zneplatnění vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int ZneplatnitStr(String config, String pozadavek, out String response)
        {
            // The string form of invalidate.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZNEPLATNIT, config, pozadavek, out response);
        }

        /*******************************************************************************************
        * Short:   Zpochybnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::ZpochybnitXml
        * Desc:    Zpochybní vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        *          response  - Odpověď služby                   (COM TypeLib: IStream*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).
        * Remarks: Provede požadavek na zpochybnění vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // The dispute operation; the ZPOCHYBNIT id is paired with ZpochybnitStr.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZPOCHYBNIT, config, pozadavek, response);
        }

        /*******************************************************************************************
        * Short:   Zpochybnit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::ZpochybnitStr
        * Desc:    Zpochybní vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
        * Remarks: Provede požadavek na zpochybnění vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int ZpochybnitStr(String config, String pozadavek, out String response)
        {
            // The string form of dispute.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZPOCHYBNIT, config, pozadavek, out response);
        }

        /*******************************************************************************************
        * Short:   Obnovit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::ObnovitXml
        * Desc:    Obnoví vstupní vyšetření PSA.
        * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
        *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
        *          response  - Odpověď služby                   (COM TypeLib: IStream*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).
        * Remarks: Provede požadavek na obnovení vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // The restore operation; its OBNOVIT id is paired with ObnovitStr.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_OBNOVIT, config, pozadavek, response);
        }

        /*******************************************************************************************
        * Short:   Obnovit vstupní vyšetření PSA.
        * Export:  SZZ_Screening_Karcinom_Prostaty_VstupniPsa::ObnovitStr
        * Desc:    Obnoví vstupní vyšetření PSA.
        * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
        *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
        *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
        * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
        *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
        * Remarks: Provede požadavek na obnovení vstupního vyšetření PSA.
        ******************************************************************************************/
        [ComVisible(true)]
        public int ObnovitStr(String config, String pozadavek, out String response)
        {
            // The string form of restore.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_OBNOVIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Created together with the facade so that COM clients can reach the asynchronous methods
        /// at once; Dispose depends on it being non-null.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync Async { get; set; } = new SZZ_Screening_Karcinom_Prostaty_VstupniPsaAsync();
    }
}
