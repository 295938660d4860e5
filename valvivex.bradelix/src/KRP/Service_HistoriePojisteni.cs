using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro hledání historie pojištění. Parametry této služby definuje DTO_KRP_Hledat_HistoriePojisteni.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_HistoriePojisteni : ServiceData<DTO_KRP_Hledat_HistoriePojisteni>, IServiceExecutor {

        /// <summary>
        /// Parses the XML request into ZadostData and returns false on any failure, so callers can
        /// check the result instead of catching exceptions. The reason for the failure is kept in
        /// LastException.
        /// </summary>
        public override bool FromXml (string xml) {
           try {
                this.ZadostData = DeserializeXml<DTO_KRP_Hledat_HistoriePojisteni> (xml);
            } catch (XmlException ex) {
                // A malformed XML document ends up here. ZadostData keeps its previous value
                // because the assignment never ran.
                this.LastException = ex;
                return false;
            } catch (Exception ex) {
                // Any other failure is also recorded and reported as false, so nothing escapes
                // FromXml.
                this.LastException = ex;
                return false;
            }
            // A parse that succeeds but yields null leaves ZadostData null and is still reported
            // as failure.
            return this.ZadostData != null;
        }
    
    
        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_HISTORIE_POJISTENI;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        [JsonProperty (PropertyName = "zadostData")]
        public override DTO_KRP_Hledat_HistoriePojisteni ZadostData { get; set; } = new DTO_KRP_Hledat_HistoriePojisteni ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        [JsonProperty (PropertyName = "zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();
    }
}
