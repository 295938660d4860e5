/*
 * Exposes the KRP operations to COM clients through one class whose methods each pass a
 * configuration and a request to ServiceManager.StartServiceAsync under ModulesEnum.KRP, then
 * return the string form of what comes back. Every operation comes as a pair. The Xml variant
 * takes the two inputs as COM IStream objects and the Str variant takes them as strings, while
 * both name the same ServicesEnum value, so the two differ only in input form. Apart from the
 * Disposing flag the class holds no state, and none of its methods depends on another having been
 * called first.
 */
using valvivex.bradelix.logger;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.KRP
{
    /// <summary>
    /// ComVisible(true) with a fixed Guid gives COM clients a stable class identity to register
    /// against. Changing the Guid would leave clients registered under the old value unable to
    /// create this class.
    /// </summary>
    [ComVisible(true)]
    [Guid("e2e2e2e2-2e2e-4e2e-8e2e-2e2e2e2e2e2e")]
    public class KRP_ServicesAsync : IDisposable
    {
        /// <summary>
        /// ComVisible(false) hides the flag from COM, so only .NET code sees it. The protected
        /// setter also lets a derived class mark itself disposed.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Only flips the Disposing flag, since the class owns no fields or handles to release.
        /// Nothing else in the class reads the flag, so methods called after Dispose still dispatch
        /// to ServiceManager as before.
        /// </summary>
        public void Dispose()
        {
            // A second call returns here, so Dispose can be called any number of times.
            if (Disposing) return;
            Disposing = true;
        }

        /// <summary>
        /// The Xml form hands config and pozadavek, as ComTypes.IStream objects, straight through
        /// to StartServiceAsync. The Str form below passes plain strings instead.
        /// </summary>
        [ComVisible(true)]
        public string HledatUniXml(IStream config, IStream pozadavek)
        {
            // Only the HledatUni pair traces its entry through Logger.MethodAndTrace. Every other
            // method in this class dispatches without logging at this level.
            Logger.MethodAndTrace();
            // Only the text from ToString reaches the COM client. The object that
            // StartServiceAsync returns is not stored by this class, so the client keeps nothing
            // but that string.
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_UNI, config, pozadavek).ToString();
        }
        /// <summary>
        /// Same service as HledatUniXml. Neither string is checked for null or emptiness here, so
        /// such input reaches StartServiceAsync unchanged.
        /// </summary>
        [ComVisible(true)]
        public string HledatUniStr(string config, string pozadavek)
        {
            Logger.MethodAndTrace();
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_UNI, config, pozadavek).ToString();
        }
        /// <summary>
        /// From here on the methods skip the logger call. Each Xml/Str pair below shares one
        /// ServicesEnum value, and a new KRP operation keeps to the pattern by adding both
        /// overloads with the same value.
        /// </summary>
        [ComVisible(true)]
        public string HledatRIDXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_RID, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatRIDStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_RID, config, pozadavek).ToString();
        }
        /// <summary>
        /// KRP_HLEDAT_CIZINEC_CP is also the AssignedService of Service_CizinecCP.
        /// </summary>
        [ComVisible(true)]
        public string HledatCizinecCpXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_CIZINEC_CP, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatCizinecCpStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_CIZINEC_CP, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatHistoriePojisteniXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_HISTORIE_POJISTENI, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatHistoriePojisteniStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_HISTORIE_POJISTENI, config, pozadavek).ToString();
        }
        /// <summary>
        /// The method name says HistorieLekaru while the enum member is
        /// KRP_HLEDAT_HISTORIE_REG_LEKARU. The enum value, not the method name, selects the
        /// service, and Service_HistorieLekaru is the class bound to that value.
        /// </summary>
        [ComVisible(true)]
        public string HledatHistorieLekaruXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_HISTORIE_REG_LEKARU, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatHistorieLekaruStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_HISTORIE_REG_LEKARU, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatHistorieMapovaniRidXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_MAPOVANI_RID, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatHistorieMapovaniRidStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_MAPOVANI_RID, config, pozadavek).ToString();
        }
        /// <summary>
        /// Routes to KRP_HLEDAT_DOKLADY, the value that Service_Doklady carries as its
        /// AssignedService.
        /// </summary>
        [ComVisible(true)]
        public string HledatDokladyXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_DOKLADY, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatDokladyStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_DOKLADY, config, pozadavek).ToString();
        }
        /// <summary>
        /// The three HledatJmenoPrijmeni pairs (Cp, DatumNarozeni, Rc) each have their own enum
        /// value. The service that runs is chosen by the method the client calls, not by anything
        /// read from pozadavek here.
        /// </summary>
        [ComVisible(true)]
        public string HledatJmenoPrijmeniCpXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_CP, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatJmenoPrijmeniCpStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_CP, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatJmenoPrijmeniDatumNarozeniXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatJmenoPrijmeniDatumNarozeniStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatJmenoPrijmeniRcXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_RC, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatJmenoPrijmeniRcStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_RC, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatNiaBsiXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_NIABSI, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatNiaBsiStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_NIABSI, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatAifoUlozenkaXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_AIFOULOZENKA, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HledatAifoUlozenkaStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_AIFOULOZENKA, config, pozadavek).ToString();
        }
        /// <summary>
        /// The enum member is written with a KPR_ prefix, both here and in
        /// Service_Generovat_DocasnyRID, so a search for KRP_ alone misses it.
        /// </summary>
        [ComVisible(true)]
        public string GenerovatDocasnyRidXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KPR_GENEROVAT_DOCASNY_RID, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string GenerovatDocasnyRidStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KPR_GENEROVAT_DOCASNY_RID, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string PriraditDocasnyRidXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_PRIRADIT_DOCASNY_RID, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string PriraditDocasnyRidStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_PRIRADIT_DOCASNY_RID, config, pozadavek).ToString();
        }
        /// <summary>
        /// ZalozitPacient, ZmenitPacient and ZrusitPacient are separate pairs. This class enforces
        /// no order among them, and each call reaches ServiceManager as sent.
        /// </summary>
        [ComVisible(true)]
        public string ZalozitPacientXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_ZALOZIT_PACIENT, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string ZalozitPacientStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_ZALOZIT_PACIENT, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string ZmenitPacientXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_ZMENIT_PACIENT, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string ZmenitPacientStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_ZMENIT_PACIENT, config, pozadavek).ToString();
        }
        /// <summary>
        /// Dispatches under KRP_ZRUSIT_ZADOST, so looking in the enum for a PACIENT member beside
        /// ZALOZIT and ZMENIT will not find this pair's service.
        /// </summary>
        [ComVisible(true)]
        public string ZrusitPacientXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_ZRUSIT_ZADOST, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string ZrusitPacientStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_ZRUSIT_ZADOST, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string ReklamujUdajXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_REKLAMUJ_UDAJ, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string ReklamujUdajStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_REKLAMUJ_UDAJ, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string SlouceniZadostXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_SLOUCENI_ZADOST, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string SlouceniZadostStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_SLOUCENI_ZADOST, config, pozadavek).ToString();
        }
        /// <summary>
        /// The Zadost and Vysledek pairs use distinct enum values (KRP_ZTOTOZNIHROMADNE_ZADOST and
        /// KRP_ZTOTOZNIHROMADNE_VYSLEDKY). This class carries nothing from one call to the other.
        /// </summary>
        [ComVisible(true)]
        public string HromadneZtotozneniZadostXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_ZTOTOZNIHROMADNE_ZADOST, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HromadneZtotozneniZadostStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_ZTOTOZNIHROMADNE_ZADOST, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HromadneZtotozneniVysledekXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_ZTOTOZNIHROMADNE_VYSLEDKY, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string HromadneZtotozneniVysledekStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_ZTOTOZNIHROMADNE_VYSLEDKY, config, pozadavek).ToString();
        }
        /// <summary>
        /// Takes only a configuration. It passes null as pozadavek, so StartServiceAsync receives
        /// the configuration alone.
        /// </summary>
        [ComVisible(true)]
        public string HealthCheckXml(IStream config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HEALTH, config, null).ToString();
        }
        /// <summary>
        /// String counterpart of HealthCheckXml: null goes where the other Str methods pass their
        /// request string.
        /// </summary>
        [ComVisible(true)]
        public string HealthCheckStr(string config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_HEALTH, config, null).ToString();
        }
    }
}
