/*
 * Ties the KRP_CISELNIK_STAT service to DTO_Ciselnik_Stat through ServiceData with
 * PacientServiceDataContractResolver. Unlike its sibling services, it creates its own
 * JsonResponseReader and listens for exception messages on that reader, not on the base
 * ResponseReader. The constructor also sets a fixed ZadostInfo.Ucel text for every instance.
 * Dispose releases the own reader before the base, and FromXml reports errors through false and
 * LastException.
 */
using valvivex.bradelix.Common.HttpSender;
using valvivex.bradelix.Common.HttpSender.ResponseReaders;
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
    internal class Service_Stat : ServiceData<DTO_Ciselnik_Stat>, IContractClient
    {
        /// <summary>
        /// Owned by this instance. The exception handler is attached here instead of to the base
        /// ResponseReader, and Dispose releases it.
        /// </summary>
        [JsonIgnore]
        private IResponseReader responseObject = new JsonResponseReader();
        [JsonProperty(PropertyName = "zadostData", NullValueHandling = NullValueHandling.Ignore)]
        public override DTO_Ciselnik_Stat ZadostData { get; set; } = new DTO_Ciselnik_Stat();
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_CISELNIK_STAT;
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new PacientServiceDataContractResolver(null);

        public Service_Stat() : base()
        {
            // Sets a fixed text on the base's ZadostInfo each time an instance is built, before
            // any request data is loaded.
            ZadostInfo.Ucel = "Aktualizace číselníků";
            // Only messages raised by this own reader reach the handler. Messages from the base
            // ResponseReader are not subscribed here.
            responseObject.OnExceptionMessage += OnExceptionMessageHandler;
        }


        #region "DISPOSE"
        /// <summary>
        /// Disposes the own reader first and then the base. The ?. skips the call if the field is
        /// null. Being declared with new, it runs only through a Service_Stat reference.
        /// </summary>
        public new void Dispose()
        {
            responseObject?.Dispose();
            base.Dispose();
        }

        private void OnExceptionMessageHandler(object sender, valvivex.lib.ExceptionMessageEvent e)
        {
            OnCommonExceptionMessageHandler(sender, e);
        }
        #endregion

        /// <summary>
        /// Null xml yields ZadostData null and true. Any exception keeps the old ZadostData, is
        /// saved in LastException and returns false.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = xml != null ? DeserializeXml<DTO_Ciselnik_Stat>(xml) : null;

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
