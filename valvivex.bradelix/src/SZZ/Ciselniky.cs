using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// COM entry for code lists: the Xml methods pass streams, the Str methods pass strings, and
    /// all of them return the service result as an int.
    /// </summary>
    [ComVisible(true)]
    [Guid("905D263D-6EA3-4C72-BFA2-7FBEBC28A6F9")]
    public class SZZ_Ciselniky
    {
        [ComVisible(true)]
        public SZZ_CiselnikyAsync Async { get; set; } = new SZZ_CiselnikyAsync();

        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Dispose only raises the flag; repeated calls return early and release nothing.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
        }

        [ComVisible(true)]
        public int SeznamXml(IStream config, IStream response)
        {
            // Listing code lists takes no request body, so null is passed in the request slot.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIKY_SEZNAM, config, null, response);
        }

        [ComVisible(true)]
        public int SeznamStr(string config, out string response)
        {
            // The response comes back through the out string, and the return value is only the
            // service code.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIKY_SEZNAM, config, null, out response);
        }

        [ComVisible(true)]
        public int ObsahXml(IStream config, IStream pozadavek, IStream response)
        {
            // Content of one code list needs the request that names it, unlike listing and
            // reindexing.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIK_OBSAH, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ObsahStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIK_OBSAH, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ReindexXml(IStream config, IStream response)
        {
            // Reindex takes only the configuration and no request.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIK_REINDEX, config, null, response);
        }

        [ComVisible(true)]
        public int ReindexStr(string config, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIK_REINDEX, config, null, out response);
        }
    }

    /// <summary>
    /// Async code-list calls return the string form of whatever StartServiceAsync gives back
    /// instead of a response body.
    /// </summary>
    [ComVisible(true)]
    [Guid("495F7057-A16D-4527-8ECB-590023D4B38E")]
    public class SZZ_CiselnikyAsync
    { 
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
        }

        [ComVisible(true)]
        public string SeznamXml(IStream config)
        {
            // Every async method follows the same shape: pick the service, pass config and
            // request, and hand back that value as text.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIKY_SEZNAM, config, null).ToString();
        }

        [ComVisible(true)]
        public string SeznamStr(string config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIKY_SEZNAM, config, null).ToString();
        }

        [ComVisible(true)]
        public string ObsahXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIK_OBSAH, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObsahStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIK_OBSAH, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ReindexXml(IStream config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIK_REINDEX, config, null).ToString();
        }

        [ComVisible(true)]
        public string ReindexStr(string config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_CISELNIK_REINDEX, config, null).ToString();
        }
    }

    /// <summary>
    /// Emergency summary: load the summary and download it as PDF, both only as async calls.
    /// </summary>
    [ComVisible(true)]
    [Guid("13A5083B-E048-4D01-BBBD-CD0440D6F0EF")]
    public class SZZ_EmergencyAsync
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Epilog
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
        }

        /// <summary>
        /// Async načtení zdravotní dokumentace. Asynchronní XML verze.
        /// </summary>
        /// <param name="config"> - XML doplňková konfigurace</param>
        /// <param name="pozadavek"> - XML vstupní požadavek</param>  
        [ComVisible(true)]
        public string NacistXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NACIST, config, pozadavek).ToString();
        }

        /// <summary>
        /// Async načtení zdravotní dokumentace. Asynchronní string verze.
        /// </summary>
        /// <param name="config"> - JSON doplňková konfigurace</param>
        /// <param name="pozadavek"> - JSON vstupní požadavek</param>  
        [ComVisible(true)]
        public string NacistStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NACIST, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string StahnoutPdfXml(IStream config, IStream pozadavek)
        {
            // The PDF download uses its own service but the same config and request pair as
            // loading.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NACIST_PDF, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string StahnoutPdfStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NACIST_PDF, config, pozadavek).ToString();
        }
    }

    /// <summary>
    /// Blood-group records cover search, create, change, invalidate, dispute and restore, each in
    /// an XML and a string form.
    /// </summary>
    [ComVisible(true)]
    [Guid("269607D7-D8C3-4595-A2DE-6349F46332AA")]
    public class SZZ_KrevniSkupinaAsync
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
        }

        #region xml

        /// <summary>
        /// Vyhledává krevní skupiny. Asynchronní XML verze.
        /// </summary>
        /// <param name="config"> - XML doplňková konfigurace</param>
        /// <param name="pozadavek"> - XML vstupní požadavek</param> 
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            // The XML and string forms of each operation start the same service; only the
            // transport type differs.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Vyhledává krevní skupiny. Asynchronní string verze.
        /// </summary>
        /// <param name="config"> - JSON doplňková konfigurace</param>
        /// <param name="pozadavek"> - JSON vstupní požadavek</param>  
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Založít krevní skupinu. Asynchronní XML verze.
        /// </summary>
        /// <param name="config"> - XML doplňková konfigurace</param>
        /// <param name="pozadavek"> - XML vstupní požadavek</param>  
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZALOZIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Založít krevní skupinu. Asynchronní string verze.
        /// </summary>
        /// <param name="config"> - JSON doplňková konfigurace</param>
        /// <param name="pozadavek"> - JSON vstupní požadavek</param> 
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZALOZIT, config, pozadavek).ToString();
        }
 
        /// <summary>
        /// Editovat krevní skupinu. Asynchronní XML verze.
        /// </summary>
        /// <param name="config"> - XML doplňková konfigurace</param>
        /// <param name="pozadavek"> - XML vstupní požadavek</param> 
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZMENIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Editovat krevní skupinu. Asynchronní string verze.
        /// </summary>
        /// <param name="config"> - JSON doplňková konfigurace</param>
        /// <param name="pozadavek"> - JSON vstupní požadavek</param>  
        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZMENIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Neplatnit krevní skupinu. Asynchronní XML verze.
        /// </summary>
        /// <param name="config"> - XML doplňková konfigurace</param>
        /// <param name="pozadavek"> - XML vstupní požadavek</param> 
        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Neplatnit krevní skupinu. Asynchronní string verze.
        /// </summary>
        /// <param name="config"> - JSON doplňková konfigurace</param>
        /// <param name="pozadavek"> - JSON vstupní požadavek</param>  
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zpochybnit krevní skupinu. Asynchronní XML verze.
        /// </summary>
        /// <param name="config"> - XML doplňková konfigurace</param>
        /// <param name="pozadavek"> - XML vstupní požadavek</param> 
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        ///  Zpochybnit krevní skupinu. Asynchronní string verze.
        /// </summary>
        /// <param name="config"> - JSON doplňková konfigurace</param>
        /// <param name="pozadavek"> - JSON vstupní požadavek</param>  
        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary> Obnovit krevní skupinu. Asynchronní XML verze.
        /// </summary>
        /// <param name="config"> - XML doplňková konfigurace</param>
        /// <param name="pozadavek"> - XML vstupní požadavek</param> 
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_OBNOVIT, config, pozadavek).ToString();
        }

        /// <summary>
        ///  Obnovit krevní skupinu. Asynchronní string verze.
        /// </summary>
        /// <param name="config"> - JSON doplňková konfigurace</param>
        /// <param name="pozadavek"> - JSON vstupní požadavek</param>  
        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_OBNOVIT, config, pozadavek).ToString();
        }
        #endregion xml
    }
}
