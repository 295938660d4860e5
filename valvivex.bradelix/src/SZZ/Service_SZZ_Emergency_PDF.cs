/*
 * Configures a request whose answer is binary. A BinaryHttpResponseHandler takes the response,
 * ResponseAccept holds the PDF media type, and ContentType holds the JSON one. The body is written
 * by the SZZ JSON writer. FromXml fills ZadostData from an XML string, and until then ZadostData
 * is an empty DTO.
 */
using Newtonsoft.Json;
using System;
using System.Xml;
using valvivex.bradelix.ServerClient;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Common;
using valvivex.bradelix.Modules;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
    /* Request: SZZ/Emergency */
    [ComVisible(false)]
    internal class Service_SZZ_Emergency_PDF : ServiceData<DTO_SZZ_Emergency_PDF>,
        IServiceExecutor, IServiceContract
    {
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; }
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        public override bool FromXml(string xml)
        {
            try
            {
                // If this call throws, the assignment never happens, so ZadostData keeps its prior
                // object. Both catch clauses record the exception in LastException and report
                // false.
                this.ZadostData = DeserializeXml<DTO_SZZ_Emergency_PDF>(xml);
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

            // A null from DeserializeXml still overwrites ZadostData, and the method then returns
            // false without touching LastException.
            return ZadostData != null;
        }

        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; }
            = ServicesEnum.SZZ_EMERGENCY_NACIST_PDF;

        /// <summary>
        /// Replaces the response handler with a binary one, consistent with expecting PDF bytes
        /// rather than text.
        /// </summary>
        [JsonIgnore]
        protected override IHttpResponseHandler ResponseHandler { get; set; }
            = new BinaryHttpResponseHandler();

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_Emergency_PDF> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_Emergency_PDF>();

        [JsonIgnore]
        protected override string ResponseAccept { get; set; }
            = "application/pdf";
        [JsonIgnore]
        protected override string ContentType { get; set; }
            = "application/json";

        public override DTO_SZZ_Emergency_PDF ZadostData { get; set; }
            = new DTO_SZZ_Emergency_PDF();
    }
} 
