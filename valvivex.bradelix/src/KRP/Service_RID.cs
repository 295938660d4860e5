using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro hledání dle RID.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_RID : ServiceData<DTO_KRP_Hledat_RID>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. It returns false on any exception or on a null
        /// result, with the cause in LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Hledat_RID>(xml);
            }
            catch (XmlException ex) {
                // Malformed XML leaves the earlier ZadostData in place.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Any other exception is caught too and reported as false.
                this.LastException = ex;
                return false;
            }
            // A null result replaces ZadostData and counts as failure.
            return this.ZadostData != null;
        }

        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_RID;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Hledat_RID ZadostData { get; set; } = new DTO_KRP_Hledat_RID ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
