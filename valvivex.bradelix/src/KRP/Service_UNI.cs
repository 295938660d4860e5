using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro hledání dle UNI.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_UNI : ServiceData<DTO_KRP_Hledat_Uni>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. It returns false on an exception or a null
        /// result and records the exception in LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Hledat_Uni>(xml);
            }
            catch (XmlException ex) {
                // Malformed XML keeps the earlier ZadostData, since nothing was assigned.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // All other exceptions also end as false.
                this.LastException = ex;
                return false;
            }
            // A null result overwrites ZadostData and is treated as failure.
            return this.ZadostData != null;
        }

        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_UNI;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Hledat_Uni ZadostData { get; set; } = new DTO_KRP_Hledat_Uni ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
