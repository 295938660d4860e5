using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro mapování RID do jiných IS.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_MapovaniRid : ServiceData<DTO_KRP_Hledat_Mapovani_RID>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. It returns false on any exception or on a null
        /// result, and the exception is stored in LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Hledat_Mapovani_RID>(xml);
            }
            catch (XmlException ex) {
                // Because the assignment did not complete, the prior ZadostData remains.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Any non-XML exception is also caught, recorded, and reported as false.
                this.LastException = ex;
                return false;
            }
            // If parsing yields null, ZadostData becomes null and the method reports failure.
            return this.ZadostData != null;
        }

        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_MAPOVANI_RID;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Hledat_Mapovani_RID ZadostData { get; set; } = new DTO_KRP_Hledat_Mapovani_RID ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
