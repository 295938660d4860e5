using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro získání výsledků hromadného ztotožnění.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_ZtotozneniHromadne_Vysledky_File : ServiceData<DTO_KRP_Ztotozneni_Vysledky_File>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. Failure returns false and records the cause.
        /// AssignedService and ContractResolver are excluded from JSON, and zadostInfo is dropped
        /// when it is null.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Ztotozneni_Vysledky_File>(xml);
            }
            catch (XmlException ex) {
                // On malformed XML nothing was assigned, so the previous ZadostData stays.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // All other exceptions also end as false.
                this.LastException = ex;
                return false;
            }
            // A null result is kept in ZadostData and reported as failure.
            return this.ZadostData != null;
        }


        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_ZTOTOZNIHROMADNE_VYSLEDKY_FILE;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        [JsonProperty (PropertyName = "zadostData")]
        public override DTO_KRP_Ztotozneni_Vysledky_File ZadostData { get; set; } = new DTO_KRP_Ztotozneni_Vysledky_File ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        [JsonProperty (PropertyName = "zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();
    }
}
