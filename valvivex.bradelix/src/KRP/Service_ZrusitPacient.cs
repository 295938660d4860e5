using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro zrušení požadavku.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_ZrusitPacient : ServiceData<DTO_KRP_Zrusit_Zadost>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. Failure returns false and the cause is kept in
        /// LastException. In JSON, zadostInfo is omitted when it is null.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Zrusit_Zadost>(xml);
            }
            catch (XmlException ex) {
                // The assignment did not happen, so ZadostData keeps its previous value.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Any other exception is also swallowed and reported as false.
                this.LastException = ex;
                return false;
            }
            // A null result is stored in ZadostData and treated as failure.
            return this.ZadostData != null;
        }

        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_ZRUSIT_ZADOST;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        [JsonProperty (PropertyName = "zadostData")]
        public override DTO_KRP_Zrusit_Zadost ZadostData { get; set; } = new DTO_KRP_Zrusit_Zadost ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        [JsonProperty (PropertyName = "zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();
    }
}
