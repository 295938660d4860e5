/*
 * Service wrapper for one request type, bound to ServicesEnum.ELP_RO_ZNEPLATNIT. Its constructor
 * subscribes to ResponseModifier exception messages and forwards them to the common handler, and
 * FromXml loads the request object from XML, storing any failure in LastException.
 * ContractResolver, DataWriter, DataReader and ZadostInfo get no initial value in this class.
 */
using System;
using Newtonsoft.Json;
using valvivex.lib;
using System.Windows.Forms;

namespace valvivex.bradelix.ELP.driver
{
    #region typed

    [System.Runtime.InteropServices.ComVisible(false)]
    class Service_ELP_Zneplatnit : ServiceData<DTO_Zneplatnit_ELP>
    { 

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; }

        public override DTO_Zneplatnit_ELP ZadostData { get; set; } = new DTO_Zneplatnit_ELP();

        [JsonIgnore]
        protected override interfaces.IDataWriter<DTO_Zneplatnit_ELP> DataWriter { get; set; }

        [JsonIgnore]
        protected override interfaces.IDataReader DataReader { get; set; }

        [JsonIgnore]
        public override interfaces.IZadostInfo ZadostInfo { get; protected set; }

        [JsonIgnore]
        protected override Modules.ServicesEnum AssignedService { get; set;} = Modules.ServicesEnum.ELP_RO_ZNEPLATNIT;

        public Service_ELP_Zneplatnit()
        {
            // Each new instance adds its own handler to ResponseModifier.OnExceptionMessage.
            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;

        }
        /// <summary>
        /// Hides the base Dispose instead of overriding it and only forwards, so calls through
        /// either type end in base.Dispose.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }

        private void OnExceptionMessageHandler(object sender, ExceptionMessageEvent e)
        {
            this.OnCommonExceptionMessageHandler(sender, e);
        }

        /// <summary>
        /// On any exception ZadostData keeps its previous object and false is returned; true only
        /// when a non-null object was produced.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_Zneplatnit_ELP>(xml);
            }
            catch (System.Xml.XmlException xe)
            {
                LastException = xe;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }
            return (ZadostData != null);
        }

    }
    #endregion
}
