/*
 * Handles the DTO_SZZ_NezadouciUcinek_Zmenit request, tied to
 * ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZMENIT. The ServiceData base is given a JSON writer
 * typed to this DTO, an untyped JSON reader and a contract resolver. FromXml turns XML into
 * ZadostData. Exception messages from ResponseModifier reach the common base handler through a
 * private forwarding method.
 */
using System;
using valvivex.bradelix.interfaces;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Common.ServerClient.DataReaders;
using valvivex.bradelix.CommonData;
using valvivex.lib;
using Newtonsoft.Json;
using valvivex.bradelix.SZZ;

namespace valvivex.bradelix.Modules.SZZ.Services.emergency.nezadouciPrihoda
{
    class Service_SZZ_NezadouciUcinek_Zmenit : ServiceData<DTO_SZZ_NezadouciUcinek_Zmenit>, IContractClient, IServiceContract, IDisposable
    {
        [JsonIgnore]
        public override IZadostInfo ZadostInfo { get; protected set; }
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZMENIT;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
        [JsonIgnore]
        protected override IDataWriter<DTO_SZZ_NezadouciUcinek_Zmenit> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_NezadouciUcinek_Zmenit>();
        [JsonIgnore]
        protected override IDataReader DataReader { get; set; } = new JsonDataReader();

        /// <summary>
        /// The default instance keeps ZadostData usable, and serializable, before any XML has been
        /// loaded.
        /// </summary>
        public override DTO_SZZ_NezadouciUcinek_Zmenit ZadostData { get; set; } = new DTO_SZZ_NezadouciUcinek_Zmenit();

        public Service_SZZ_NezadouciUcinek_Zmenit()
        {
            this.ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
        }

        public new void Dispose()
        {
            base.Dispose();
        }

        void OnExceptionMessageHandler(object sender, ExceptionMessageEvent e)
        {
            this.OnCommonExceptionMessageHandler(sender, e);
        }

        /// <summary>
        /// Callers should check the result before relying on ZadostData. After an exception,
        /// ZadostData still holds its previous value and LastException holds the cause. For
        /// example, on a first call that throws, ZadostData stays the empty DTO created at
        /// construction.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                this.ZadostData = this.DeserializeXml<DTO_SZZ_NezadouciUcinek_Zmenit>(xml);
            }
            catch (XmlException ex)
            {
                // An XmlException from DeserializeXml is stored in LastException rather than
                // rethrown.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }
            return this.ZadostData != null;
        }
    }
}
