/*
 * Binds the DTO_SZZ_KrevniSkupina_Zpochybnit request type to the
 * SZZ_EMERGENCY_KREVNISKUPINA_ZPOCHYBNIT service on top of ServiceData. It supplies a JSON writer,
 * a JSON data reader and the SZZ contract resolver. FromXml turns XML into the request; on failure
 * it returns false and keeps the exception in LastException. Exception messages raised via
 * ResponseModifier are routed to the shared base handler.
 */
using valvivex.bradelix.CommonData;
using valvivex.bradelix.interfaces;
using valvivex.bradelix.SZZ;
using Newtonsoft.Json;
using System;

namespace valvivex.bradelix.Modules.SZZ.Services.emergency.krevniSkupina
{
    class Service_SZZ_KrevniSkupina_Zpochybnit : ServiceData<DTO_SZZ_KrevniSkupina_Zpochybnit>, IContractClient, IServiceContract, IDisposable
    {
        /// <summary>
        /// Only ZadostData, among the members declared here, lacks JsonIgnore, so it is what
        /// Newtonsoft.Json serializes.
        /// </summary>
        [JsonIgnore]
        public override IZadostInfo ZadostInfo { get; protected set; }
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZPOCHYBNIT;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver
        {
            get;
        }
        = new SZZ_ServiceDataContractResolver(null);

        [JsonIgnore]
        protected override IDataWriter<DTO_SZZ_KrevniSkupina_Zpochybnit> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_KrevniSkupina_Zpochybnit>();

        [JsonIgnore]
        protected override IDataReader DataReader { get; set; } = new valvivex.bradelix.Common.ServerClient.DataReaders.JsonDataReader();


        /// <summary>
        /// An empty DTO until FromXml succeeds and replaces it.
        /// </summary>
        public override DTO_SZZ_KrevniSkupina_Zpochybnit ZadostData { get; set; } = new DTO_SZZ_KrevniSkupina_Zpochybnit();

        public Service_SZZ_KrevniSkupina_Zpochybnit()
        {
            // Subscribed once per instance, from the constructor.
            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
        }

        /// <summary>
        /// new hides the base Dispose; base.Dispose performs the disposal in either case.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }

        private void OnExceptionMessageHandler(object sender, valvivex.lib.ExceptionMessageEvent e)
        {
            OnCommonExceptionMessageHandler(sender, e);
        }
        public override bool FromXml(string xml)
        {
            try
            {
                // When this throws, the earlier ZadostData stays, since the assignment does not
                // run.
                ZadostData = this.DeserializeXml<DTO_SZZ_KrevniSkupina_Zpochybnit>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }
            // Returns true only when a non-null object came out of deserialization.
            return ZadostData != null;
        }
    }
}
