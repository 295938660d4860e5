/*
 * Ties the KRP_CISELNIK_DRUHDOKLADU service to its payload type DTO_Ciselnik_DruhDokladu on top of
 * ServiceData. It supplies a PacientCiselnik contract resolver and forwards exception messages
 * from the base ResponseReader to the shared OnCommonExceptionMessageHandler. FromXml fills
 * ZadostData from request XML and reports failure through a false result and LastException instead
 * of throwing.
 */
using valvivex.bradelix.Common.HttpSender;
using valvivex.bradelix.Common.HttpSender.ResponseReaders;
using valvivex.bradelix.interfaces;
using valvivex.bradelix.Modules;
using valvivex.lib;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [ComVisible(false)]
    internal class Service_DruhDokladu : ServiceData<DTO_Ciselnik_DruhDokladu>, IContractClient
    {
        /// <summary>
        /// Starts as an empty instance. If it is set to null, Json.NET leaves zadostData out of the
        /// output because of NullValueHandling.Ignore.
        /// </summary>
        [JsonProperty(PropertyName = "zadostData", NullValueHandling = NullValueHandling.Ignore)]
        public override DTO_Ciselnik_DruhDokladu ZadostData { get; set; } = new DTO_Ciselnik_DruhDokladu();
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_CISELNIK_DRUHDOKLADU;
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new PacientCiselnikServiceDataContractResolver(null);

        /// <summary>
        /// Runs after the base constructor, so it subscribes to whatever ResponseReader the base
        /// has set up.
        /// </summary>
        public Service_DruhDokladu() : base()
        {
            ResponseReader.OnExceptionMessage += OnExceptionMessageHandler;
        }


        #region "DISPOSE"
        /// <summary>
        /// Declared with new rather than override, so it runs only when called through a
        /// Service_DruhDokladu reference. It adds nothing to base.Dispose.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }

        private void OnExceptionMessageHandler(object sender, ExceptionMessageEvent e)
        {
            OnCommonExceptionMessageHandler(sender, e);
        }
        #endregion

        /// <summary>
        /// A null xml sets ZadostData to null and still returns true. If DeserializeXml throws, the
        /// assignment never happens, ZadostData keeps its old value, the exception goes to
        /// LastException and the result is false.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = xml != null ? DeserializeXml<DTO_Ciselnik_DruhDokladu>(xml) : null;

            }
            catch (XmlException xe)
            {
                LastException = xe;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;

            }
            return true;
        }
    }

}
