/*
 * Ties the KRP_CISELNIK_ZP service to DTO_Ciselnik_ZdravotniPojistovna through ServiceData with
 * PacientServiceDataContractResolver. Exception messages from the base ResponseReader are
 * forwarded to OnCommonExceptionMessageHandler. FromXml deserializes request XML into ZadostData
 * and returns false with LastException on any error.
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
    internal class Service_ZdravotniPojistovny : ServiceData<DTO_Ciselnik_ZdravotniPojistovna>, IContractClient
    {
        /// <summary>
        /// Starts as an empty instance, so zadostData is serialized unless something sets it to
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "zadostData", NullValueHandling = NullValueHandling.Ignore)]
        public override DTO_Ciselnik_ZdravotniPojistovna ZadostData { get; set; } = new DTO_Ciselnik_ZdravotniPojistovna();
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_CISELNIK_ZP;
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new PacientServiceDataContractResolver(null);

        public Service_ZdravotniPojistovny() : base()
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
        /// Null xml sets ZadostData to null and returns true. On an exception the assignment is
        /// skipped, LastException holds the error and the result is false.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = xml != null ? DeserializeXml<DTO_Ciselnik_ZdravotniPojistovna>(xml) : null;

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
