using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro získání výsledků hromadného ztotožnění.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_ZtotozneniHromadne_Vysledky : ServiceData<DTO_KRP_Ztotozneni_Vysledky>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. It returns false on an exception or a null
        /// result, with the exception in LastException. Responses for this service are handled by
        /// the JSON response handler set below.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Ztotozneni_Vysledky>(xml);
            }
            catch (XmlException ex) {
                // Malformed XML leaves the earlier ZadostData in place.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Other exceptions are caught as well and reported as false.
                this.LastException = ex;
                return false;
            }
            // A null result overwrites ZadostData and counts as failure.
            return this.ZadostData != null;
        }
    
    
        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_ZTOTOZNIHROMADNE_VYSLEDKY;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví dispečeru odpovědi ze serveru.
        /// </summary>
        protected override IHttpResponseHandler ResponseHandler { get; set; } = new JsonHttpResponseHandler ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Ztotozneni_Vysledky ZadostData { get; set; } = new DTO_KRP_Ztotozneni_Vysledky ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
