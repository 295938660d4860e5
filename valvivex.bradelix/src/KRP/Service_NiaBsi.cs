using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro hledání pacienta dle NIA.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_NiaBsi : ServiceData<DTO_KRP_Hledat_NiaBsi>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. Errors come back as false, with the cause kept
        /// in LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Hledat_NiaBsi>(xml);
            }
            catch (XmlException ex) {
                // Malformed XML keeps the previous ZadostData, since the assignment did not
                // happen.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // All other exceptions are swallowed as well.
                this.LastException = ex;
                return false;
            }
            // A null result is stored in ZadostData and still reported as failure.
            return this.ZadostData != null;
        }

        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_NIABSI;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Hledat_NiaBsi ZadostData { get; set; } = new DTO_KRP_Hledat_NiaBsi ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
