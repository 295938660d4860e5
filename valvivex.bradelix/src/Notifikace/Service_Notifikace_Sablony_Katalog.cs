/*
 * Service wrapper for NOTIFIKACE_SABLONY_KATALOG over DTO_Notifikace_Sablony_Katalog. Construction
 * subscribes to ResponseModifier.OnExceptionMessage, whose handler forwards to
 * OnCommonExceptionMessageHandler, and FromXml replaces ZadostData with the deserialized request.
 */
using System;
using System.Data;
using valvivex.bradelix.CommonData;
using valvivex.bradelix.Modules;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.interfaces;
using valvivex.bradelix.DTO;
using valvivex.lib;
using System.Xml;
using Newtonsoft.Json;

namespace valvivex.bradelix.Notifikace
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_Notifikace_Sablony_Katalog : ServiceData<DTO_Notifikace_Sablony_Katalog>, IContractClient,  IServiceContract, IDisposable
    {
        
        /// <summary>
        /// The notification wrappers in this folder are built alike and differ in this value, the
        /// data type and, for PZS_PrijemVzor, the DataWriter.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.NOTIFIKACE_SABLONY_KATALOG;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; }

        [JsonIgnore]
        protected override IDataWriter<DTO_Notifikace_Sablony_Katalog> DataWriter { get; set; }
        [JsonIgnore]
        protected override IDataReader DataReader { get; set; }
        [JsonIgnore]
        public override valvivex.bradelix.interfaces.IZadostInfo ZadostInfo { get; protected set; }


        /// <summary>
        /// Starts as an empty instance, so ZadostData is non-null before FromXml runs.
        /// </summary>
        public override DTO_Notifikace_Sablony_Katalog ZadostData { get; set; } = new DTO_Notifikace_Sablony_Katalog();

        public Service_Notifikace_Sablony_Katalog()
            : base()
        {

            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
        }
        #region IDisposable Members

        /// <summary>
        /// new hides the inherited Dispose, and listing IDisposable on the class makes interface
        /// calls land here.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }
        #endregion

        private void OnExceptionMessageHandler(object sender, valvivex.lib.ExceptionMessageEvent e)
        {
            this.OnCommonExceptionMessageHandler(sender, e);
        }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_Notifikace_Sablony_Katalog>(xml);
            }
            catch (XmlException errXml)
            {
                LastException = errXml;
                return false;
            }
            catch (Exception err)
            {
                LastException = err;
                return false;
            }
            // True only when deserialization returned an object; on failure it returns false, with
            // LastException set and ZadostData untouched.
            return ZadostData != null;
        }
    }
}
