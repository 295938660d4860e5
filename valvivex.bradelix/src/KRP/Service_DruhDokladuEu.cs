/*
 * Ties the KRP_CISELNIK_DRUHDOKLADU_EU service to DTO_Ciselnik_DruhDokladuEU through ServiceData,
 * using the PacientCiselnik contract resolver. Exception messages from the base ResponseReader are
 * routed to OnCommonExceptionMessageHandler. FromXml turns request XML into ZadostData and signals
 * errors by returning false with LastException set.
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
    internal class Service_DruhDokladuEu : ServiceData<DTO_Ciselnik_DruhDokladuEU>, IContractClient
    {
        /// <summary>
        /// Has no initializer, so it stays null until FromXml or a caller sets it. While null,
        /// Json.NET omits zadostData under NullValueHandling.Ignore.
        /// </summary>
        [JsonProperty(PropertyName = "zadostData", NullValueHandling = NullValueHandling.Ignore)]
        public override DTO_Ciselnik_DruhDokladuEU ZadostData { get; set; }
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_CISELNIK_DRUHDOKLADU_EU;
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new PacientCiselnikServiceDataContractResolver(null);

        /// <summary>
        /// Subscribes after the base constructor has run, so ResponseReader comes from the base.
        /// </summary>
        public Service_DruhDokladuEu() : base()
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
        /// Null xml returns true with ZadostData null. Any exception leaves ZadostData unchanged,
        /// is kept in LastException and yields false.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = xml != null ? DeserializeXml<DTO_Ciselnik_DruhDokladuEU>(xml) : null;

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
