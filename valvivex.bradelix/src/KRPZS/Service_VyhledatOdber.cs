/*
 * Handles the KRPZS notification subscription search as a ServiceData job. FromXml parses request
 * XML into ZadostData; on failure or a null result it stores any exception in LastException and
 * returns false. In JSON the service value and resolver are hidden, the request appears as
 * zadostData, and zadostInfo is included only when not null.
 */
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.KRPZS
{
    [Serializable]
    [ComVisible(false)]
    class Service_VyhledatOdber : ServiceData<DTO_KRPZS_Vyhledat_Odber>
                                    , IServiceExecutor
    {
        public override Boolean FromXml(String xml)
        {
            try
            {
                // If this throws, the previous ZadostData, at first an empty DTO, stays in place.
                this.ZadostData = this.DeserializeXml<DTO_KRPZS_Vyhledat_Odber>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }
            return this.ZadostData != null;
        }


        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } 
                                                    = ServicesEnum.KRPZS_NOTIFIKACE_VYHLEDAT_ODBER;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } 
                                                    = new KRPZS_ServiceDataContractResolver();

        /// <summary>
        /// Named zadostData explicitly and kept even when null, unlike zadostInfo.
        /// </summary>
        [JsonProperty(PropertyName = "zadostData")]
        public override DTO_KRPZS_Vyhledat_Odber ZadostData { get; set; } 
                                                    = new DTO_KRPZS_Vyhledat_Odber();

        [JsonProperty(PropertyName = "zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; }
                                                   = new DTO.DTO_Common_ZadostInfo();
    }
}
