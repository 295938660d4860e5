using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro hledání dle jména a rodného čísla.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_JmenoPrijmeniRc : ServiceData<DTO_KRP_Hledat_Jmeno_Prijmeni_Rc>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. Failure is reported as false, never as an
        /// exception, and the cause is left in LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Hledat_Jmeno_Prijmeni_Rc>(xml);
            }
            catch (XmlException ex) {
                // Malformed XML leaves the previous ZadostData untouched.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Other exceptions are handled the same way, so callers see only false.
                this.LastException = ex;
                return false;
            }
            // A null result overwrites ZadostData with null and is treated as failure.
            return this.ZadostData != null;
        }

        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_RC;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Hledat_Jmeno_Prijmeni_Rc ZadostData { get; set; } = new DTO_KRP_Hledat_Jmeno_Prijmeni_Rc ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
