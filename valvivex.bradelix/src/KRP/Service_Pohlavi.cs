/*
 * Ties the KRP_CISELNIK_POHLAVI service to DTO_Ciselnik_Pohlavi through ServiceData. Unlike the
 * two DruhDokladu services, it uses PacientServiceDataContractResolver rather than the
 * PacientCiselnik one. Exceptions reported by the base ResponseReader go to
 * OnCommonExceptionMessageHandler. FromXml loads ZadostData from request XML and reports failure
 * as false plus LastException.
 */
using valvivex.bradelix.interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [ComVisible(false)]
    internal class Service_Pohlavi : ServiceData<DTO_Ciselnik_Pohlavi>, IContractClient
    {
        /// <summary>
        /// No initializer: it is null until set, and while null Json.NET drops zadostData from the
        /// output.
        /// </summary>
        [JsonProperty(PropertyName = "zadostData", NullValueHandling = NullValueHandling.Ignore)]
        public override DTO_Ciselnik_Pohlavi ZadostData { get; set; }
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_CISELNIK_POHLAVI;
        /// <summary>
        /// This resolver type differs from the one used by Service_DruhDokladu and
        /// Service_DruhDokladuEu.
        /// </summary>
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new PacientServiceDataContractResolver(null);

        public Service_Pohlavi() : base()
        {
            ResponseReader.OnExceptionMessage += OnExceptionMessageHandler;
        }


        #region "DISPOSE"
        public new void Dispose()
        {
            base.Dispose();
        }

        private void OnExceptionMessageHandler(object sender, valvivex.lib.ExceptionMessageEvent e)
        {
            OnCommonExceptionMessageHandler(sender, e);
        }
        #endregion

        /// <summary>
        /// Null xml gives ZadostData null and true. A thrown exception is stored in LastException,
        /// returns false and leaves the previous ZadostData in place.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = xml != null ? DeserializeXml<DTO_Ciselnik_Pohlavi>(xml) : null;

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
