/*
 * Sets up the SZZ/LecivePripravky/Zalozit request: an SZZ contract resolver paired with the ELP
 * JSON writer, plus the matching service id. FromXml loads ZadostData from XML. No content
 * transformer is overridden here, unlike the NezadouciUdalost and NezadouciUcinek classes.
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
    /* Request: SZZ/LecivePripravky/Zalozit */
    [ComVisible(false)]
    internal class Service_SZZ_LecivePripravky_Zalozit : ServiceData<DTO_SZZ_LecivePripravky_Zalozit>,
        IServiceExecutor, IServiceContract
    {
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }
        /// <summary>
        /// Either catch clause stores the exception in LastException and returns false. ZadostData
        /// is reassigned only when DeserializeXml returns normally.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                this.ZadostData = DeserializeXml<DTO_SZZ_LecivePripravky_Zalozit>(xml);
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

            // A null result counts as failure even though no exception was recorded.
            return ZadostData != null;
        }

        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; }
            = ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZALOZIT;

        /// <summary>
        /// Created once per instance; being get-only, it is fixed after construction.
        /// </summary>
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver
        { get; } = new SZZ_ServiceDataContractResolver();

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_LecivePripravky_Zalozit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_LecivePripravky_Zalozit>();


        /// <summary>
        /// Gives a non-null empty DTO before any XML is loaded.
        /// </summary>
        public override DTO_SZZ_LecivePripravky_Zalozit ZadostData { get; set; }
            = new DTO_SZZ_LecivePripravky_Zalozit();
    }
} 
