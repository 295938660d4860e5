/*
 * Two service wrappers built the same way, one per request type, each bound to its own
 * ServicesEnum value. Each uses SZZ_ServiceDataContractResolver, ELP_JsonWriter as DataWriter and
 * JsonDataReader as DataReader, and starts with an empty request object, so ZadostInfo is the only
 * override left without an initial value. The constructor subscribes to ResponseModifier exception
 * messages and hands them to the shared handler. FromXml replaces the request object from XML and
 * reports failure through its bool result and LastException.
 */
using System;
using Newtonsoft.Json;
using valvivex.lib;
using System.Windows.Forms;
using System.Xml.Serialization;
using valvivex.bradelix.SZZ;

namespace valvivex.bradelix.Modules.SZZ.Services.emergency.nezadouciPrihoda
{
    #region EMERGENCY.NEZADOUCI PRIHODA

    #region "Service_SZZ_NezadouciPrihoda_Obnovit.cs"
    class Service_SZZ_NezadouciPrihoda_Obnovit : ServiceData<DTO_SZZ_NezadouciPrihoda_Obnovit>
    {

        [JsonIgnore]
        public override interfaces.IZadostInfo ZadostInfo { get; protected set; }

        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_OBNOVIT;

        /// <summary>
        /// A fresh resolver per instance; getter-only, so it cannot be swapped after construction.
        /// </summary>
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        [JsonIgnore]
        protected override interfaces.IDataWriter<DTO_SZZ_NezadouciPrihoda_Obnovit> DataWriter { get; set; } = new CommonData.ELP_JsonWriter<DTO_SZZ_NezadouciPrihoda_Obnovit>();

        [JsonIgnore]
        protected override interfaces.IDataReader DataReader { get; set; } = new Common.ServerClient.DataReaders.JsonDataReader();

        /// <summary>
        /// Starts non-null, so a service that never loads XML still holds a default request object.
        /// </summary>
        public override DTO_SZZ_NezadouciPrihoda_Obnovit ZadostData { get; set; } = new DTO_SZZ_NezadouciPrihoda_Obnovit();

        public Service_SZZ_NezadouciPrihoda_Obnovit()
        {
            // Each instance adds its own subscription to the exception event.
            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;

        }
        /// <summary>
        /// Hides rather than overrides the base Dispose; it only forwards to base.Dispose.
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
        /// For example, malformed XML makes DeserializeXml throw, the exception lands in
        /// LastException, ZadostData keeps its previous object and false is returned; XmlException
        /// is caught first, and every other exception is handled the same way.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_SZZ_NezadouciPrihoda_Obnovit>(xml);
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

    #region "Service_SZZ_NezadouciPrihoda_Vyhledat.cs"
    /// <summary>
    /// Same shape and behavior as the class above, differing only in its request type and
    /// ServicesEnum value.
    /// </summary>
    class Service_SZZ_NezadouciPrihoda_Vyhledat : ServiceData<DTO_SZZ_NezadouciPrihoda_Vyhledat>
    {
        [JsonIgnore]
        public override interfaces.IZadostInfo ZadostInfo { get; protected set; }

        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_VYHLEDAT;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        [JsonIgnore]
        protected override interfaces.IDataWriter<DTO_SZZ_NezadouciPrihoda_Vyhledat> DataWriter { get; set; } = new CommonData.ELP_JsonWriter<DTO_SZZ_NezadouciPrihoda_Vyhledat>();

        [JsonIgnore]
        protected override interfaces.IDataReader DataReader { get; set; } = new Common.ServerClient.DataReaders.JsonDataReader();

        public override DTO_SZZ_NezadouciPrihoda_Vyhledat ZadostData { get; set; } = new DTO_SZZ_NezadouciPrihoda_Vyhledat();

        public Service_SZZ_NezadouciPrihoda_Vyhledat()
        {
            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;

        }
        public new void Dispose()
        {
            base.Dispose();
        }

        private void OnExceptionMessageHandler(object sender, ExceptionMessageEvent e)
        {
            this.OnCommonExceptionMessageHandler(sender, e);
        }

        /// <summary>
        /// Same contract as the other FromXml: false plus LastException on failure, true only for a
        /// non-null result.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_SZZ_NezadouciPrihoda_Vyhledat>(xml);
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

    #endregion
}
