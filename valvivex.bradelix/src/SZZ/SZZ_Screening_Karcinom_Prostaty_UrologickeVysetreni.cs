using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
  using valvivex.bradelix.Modules;

  /// <summary>
  /// COM-visible facade for urology exam records; each operation has an IStream (Xml) and a BSTR
  /// (Str) entry point, and both routes go to the same service id.
  /// </summary>
  [Guid("E7C4A291-6B3D-4F85-A2E9-1D8C5F0B7A63")]
  [ComVisible(true)]
  public class SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni
  {
    /// <summary>
    /// Hidden from COM so that clients cannot read it; it only guards Dispose against running
    /// twice.
    /// </summary>
    [ComVisible(false)]
    public bool Disposing { get; protected set; } = false;

    /// <summary>
    /// Sets the flag before disposing Async, so a second call returns early and Async.Dispose is
    /// never reached twice through this object.
    /// </summary>
    public void Dispose()
    {
      // Repeated calls return here and do nothing.
      if (Disposing)
        return;

      Disposing = true;
      // Async is publicly settable, so if a caller has assigned null to it, this line throws after
      // Disposing is already true, and a retry will not reach it again.
      Async.Dispose();
    }

    /*******************************************************************************************
    * Short:   Vyhledat záznamy o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::VyhledatXml
    * Desc:    Vyhledá záznamy o vyšetření dle zadaných kritérií.
    * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
    *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
    *          response  - Odpověď služby                   (COM TypeLib: IStream*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).
    * Remarks: Provede požadavek na vyhledání záznamů o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
    {
      // The Xml variant writes its result into the caller's response stream and returns only the
      // error code; 0 means success.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_VYHLEDAT, config, pozadavek, response);
    }

    /*******************************************************************************************
    * Short:   Vyhledat záznamy o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::VyhledatStr
    * Desc:    Vyhledá záznamy o vyšetření dle zadaných kritérií.
    * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
    *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
    *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
    * Remarks: Provede požadavek na vyhledání záznamů o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int VyhledatStr(String config, String pozadavek, out String response)
    {
      // The Str variant hands the response back through the out parameter. It uses the same
      // service id as VyhledatXml, so only the marshalling differs.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_VYHLEDAT, config, pozadavek, out response);
    }

    /*******************************************************************************************
    * Short:   Založit záznam o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::ZalozitXml
    * Desc:    Provede synchronní zaslání požadavku na službu pro založení záznamu o vyšetření.
    * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
    *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
    *          response  - Odpověď služby                   (COM TypeLib: IStream*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).
    * Remarks: Provede požadavek na založení záznamu o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
    {
      // The create operation; it shares its service id with ZalozitStr.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZALOZIT, config, pozadavek, response);
    }

    /*******************************************************************************************
    * Short:   Založit záznam o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::ZalozitStr
    * Desc:    Provede synchronní zaslání požadavku na službu pro založení záznamu o vyšetření.
    * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
    *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
    *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
    * Remarks: Provede požadavek na založení záznamu o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int ZalozitStr(String config, String pozadavek, out String response)
    {
      // The out response is assigned by StartService, and this method adds no default of its own.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZALOZIT, config, pozadavek, out response);
    }

    /*******************************************************************************************
    * Short:   Změnit záznam o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::ZmenitXml
    * Desc:    Změní záznam o vyšetření.
    * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
    *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
    *          response  - Odpověď služby                   (COM TypeLib: IStream*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).
    * Remarks: Provede požadavek na změnu záznamu o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
    {
      // The change operation; the Xml and Str forms must keep the same service id, or the two
      // transports diverge.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZMENIT, config, pozadavek, response);
    }

    /*******************************************************************************************
    * Short:   Změnit záznam o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::ZmenitStr
    * Desc:    Změní záznam o vyšetření.
    * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
    *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
    *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
    * Remarks: Provede požadavek na změnu záznamu o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int ZmenitStr(String config, String pozadavek, out String response)
    {
      // The Str form of the change operation; the result code comes straight from StartService.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZMENIT, config, pozadavek, out response);
    }

    /*******************************************************************************************
    * Short:   Zneplatnit záznam o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::ZneplatnitXml
    * Desc:    Zneplatní záznam o vyšetření.
    * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
    *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
    *          response  - Odpověď služby                   (COM TypeLib: IStream*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).
    * Remarks: Provede požadavek na zneplatnění záznamu o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
    {
      // The invalidate operation; its service id is distinct from the dispute and restore ids.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZNEPLATNIT, config, pozadavek, response);
    }

    /*******************************************************************************************
    * Short:   Zneplatnit záznam o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::ZneplatnitStr
    * Desc:    Zneplatní záznam o vyšetření.
    * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
    *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
    *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
    * Remarks: Provede požadavek na zneplatnění záznamu o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int ZneplatnitStr(String config, String pozadavek, out String response)
    {
      // The Str form of invalidate; it must stay paired with ZneplatnitXml on the same id.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZNEPLATNIT, config, pozadavek, out response);
    }

    /*******************************************************************************************
    * Short:   Zpochybnit záznam o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::ZpochybnitXml
    * Desc:    Zpochybní záznam o vyšetření.
    * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
    *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
    *          response  - Odpověď služby                   (COM TypeLib: IStream*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).
    * Remarks: Provede požadavek na zpochybnění záznamu o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
    {
      // The dispute operation, routed through the SZZ module like every other method in this
      // class.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZPOCHYBNIT, config, pozadavek, response);
    }

    /*******************************************************************************************
    * Short:   Zpochybnit záznam o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::ZpochybnitStr
    * Desc:    Zpochybní záznam o vyšetření.
    * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
    *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
    *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
    * Remarks: Provede požadavek na zpochybnění záznamu o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int ZpochybnitStr(String config, String pozadavek, out String response)
    {
      // The Str form of dispute, sharing its id with ZpochybnitXml.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZPOCHYBNIT, config, pozadavek, out response);
    }

    /*******************************************************************************************
    * Short:   Obnovit záznam o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::ObnovitXml
    * Desc:    Obnoví záznam o vyšetření.
    * Params:  config   - Konfigurace požadavku             (COM TypeLib: IStream*)
    *          pozadavek - Požadavek na provedení služby    (COM TypeLib: IStream*)
    *          response  - Odpověď služby                   (COM TypeLib: IStream*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).
    * Remarks: Provede požadavek na obnovení záznamu o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
    {
      // The restore operation; it is the last of the six operations that each have a paired Xml
      // and Str form.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_OBNOVIT, config, pozadavek, response);
    }

    /*******************************************************************************************
    * Short:   Obnovit záznam o vyšetření.
    * Export:  SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni::ObnovitStr
    * Desc:    Obnoví záznam o vyšetření.
    * Params:  config              - Konfigurace požadavku                                       (COM TypeLib: BSTR)
    *          pozadavek            - Požadavek na provedení služby                               (COM TypeLib: BSTR)
    *          response             - Odpověď služby                                              (COM TypeLib: BSTR*)
    * Return:  Vrací 0, pokud byl požadavek úspěšně zpracován, jinak vrací symbolickou
    *          konstantu s popisem chyby (kód chyby).                                             (COM TypeLib: HRESULT)
    * Remarks: Provede požadavek na obnovení záznamu o vyšetření.
    ******************************************************************************************/
    [ComVisible(true)]
    public int ObnovitStr(String config, String pozadavek, out String response)
    {
      // The Str form of restore; the response is returned through out.
      return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_OBNOVIT, config, pozadavek, out response);
    }

    /// <summary>
    /// Exposed to COM and created eagerly with the facade, so Async is usable without any setup;
    /// Dispose assumes it is not null.
    /// </summary>
    [ComVisible(true)]
    public SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreniAsync Async { get; set; } = new SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreniAsync();
  }
}
