using Newtonsoft.Json;
using System;
using System.Xml;
using valvivex.bradelix.ServerClient;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Common;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    /* Request: SZZ/NezadouciPrihoda/Zneplatnit */
    internal class Service_SZZ_NezadouciPrihoda_Zneplatnit : ServiceData<DTO_SZZ_NezadouciPrihoda_Zneplatnit>,
        IServiceExecutor, IServiceContract
    {
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }
        /// <summary>
        /// Returns false and keeps the exception in LastException when the XML cannot be read, so
        /// the caller gets a result instead of an exception.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                // If this throws, the assignment never happens and ZadostData keeps its previous
                // value.
                this.ZadostData = DeserializeXml<DTO_SZZ_NezadouciPrihoda_Zneplatnit>(xml);
            }
            catch (XmlException e)
            {
                this.LastException = e;
                return false;
            }
            catch (Exception e)
            {
                this.LastException = e;
                return false;
            }

            // A deserializer that yields null without throwing still counts as a failure.
            return ZadostData != null;
        }

        /// <summary>
        /// Selects the endpoint this request is sent to.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; }
            = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZNEPLATNIT;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver
        { get; } = new SZZ_ServiceDataContractResolver();

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_NezadouciPrihoda_Zneplatnit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_NezadouciPrihoda_Zneplatnit>();
        /// <summary>
        /// Turns the serialized request into the JSON body that is sent.
        /// </summary>
        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        public override DTO_SZZ_NezadouciPrihoda_Zneplatnit ZadostData { get; set; }
            = new DTO_SZZ_NezadouciPrihoda_Zneplatnit();
    }
} 
