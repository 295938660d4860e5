/*
 * Configures the SZZ/LecivePripravky/Obnovit request for ServiceData. It fixes the service id and
 * uses the ELP JSON writer rather than the SZZ one, and it overrides no content transformer.
 * FromXml loads ZadostData from an XML string.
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
    /* Request: SZZ/LecivePripravky/Obnovit */
    [ComVisible(false)]
    internal class Service_SZZ_LecivePripravky_Obnovit : ServiceData<DTO_SZZ_LecivePripravky_Obnovit>,
        IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// It has no initializer and no constructor sets it, so it returns null.
        /// </summary>
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; }
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }
        /// <summary>
        /// An exception of any type is stored in LastException and turns into false, so FromXml
        /// itself does not throw.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                this.ZadostData = DeserializeXml<DTO_SZZ_LecivePripravky_Obnovit>(xml);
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

            // Example: XML that deserializes to null sets ZadostData to null and returns false,
            // while LastException keeps whatever it held before.
            return ZadostData != null;
        }

        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; }
            = ServicesEnum.SZZ_LECIVE_PRIPRAVKY_OBNOVIT;

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_LecivePripravky_Obnovit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_LecivePripravky_Obnovit>();

        /// <summary>
        /// Starts non-null, so callers see an empty DTO before FromXml runs.
        /// </summary>
        public override DTO_SZZ_LecivePripravky_Obnovit ZadostData { get; set; }
            = new DTO_SZZ_LecivePripravky_Obnovit();
    }
} 
