/*
 * Wires the SZZ/LecivePripravky/Vyhledat request into ServiceData with its service id, a contract
 * resolver and the ELP JSON writer. FromXml replaces ZadostData with the DTO read from XML. It is
 * the only class here whose contract resolver is ELP_ServiceDataContractResolver.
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
    /* Request: SZZ/LecivePripravky/Vyhledat */
    [ComVisible(false)]
    internal class Service_SZZ_LecivePripravky_Vyhledat : ServiceData<DTO_SZZ_LecivePripravky_Vyhledat>,
        IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// With a protected setter and no initializer, this stays null until this class or a
        /// subclass assigns it.
        /// </summary>
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }
        /// <summary>
        /// Any failure is caught and kept in LastException, and ZadostData changes only when
        /// deserialization returns normally.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                this.ZadostData = DeserializeXml<DTO_SZZ_LecivePripravky_Vyhledat>(xml);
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

            // False here means deserialization produced null. Exceptions were already reported
            // through LastException.
            return ZadostData != null;
        }

        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; }
            = ServicesEnum.SZZ_LECIVE_PRIPRAVKY_VYHLEDAT;

        /// <summary>
        /// Get-only and created per instance, so it cannot be reassigned outside a constructor.
        /// </summary>
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver
        { get; } = new ELP_ServiceDataContractResolver();

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_LecivePripravky_Vyhledat> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_LecivePripravky_Vyhledat>();


        public override DTO_SZZ_LecivePripravky_Vyhledat ZadostData { get; set; }
            = new DTO_SZZ_LecivePripravky_Vyhledat();
    }
} 
