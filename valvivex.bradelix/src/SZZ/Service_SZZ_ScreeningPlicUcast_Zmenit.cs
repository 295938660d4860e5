/*
 * Binds the SZZ_SCREENING_PLIC_UCAST_ZMENIT service to its request,
 * DTO_SZZ_ScreeningPlicUcast_Zmenit. FromXml reads that request from XML. The property overrides
 * hand ServiceData an SZZ_JsonWriter, a JsonContentTransformer and an
 * SZZ_ServiceDataContractResolver.
 */
namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;
    using System.Xml;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningPlicUcast_Zmenit : ServiceData<DTO_SZZ_ScreeningPlicUcast_Zmenit>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// XmlException and all other exceptions take the same path: the exception is stored in
        /// LastException, false is returned, and ZadostData is untouched. Only a completed
        /// deserialization replaces ZadostData and returns true.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicUcast_Zmenit>(xml);
            }
            catch (XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }

            return true;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZMENIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicUcast_Zmenit> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningPlicUcast_Zmenit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        /// <summary>
        /// Created with the parameterless constructor, so the property is set from construction
        /// onward.
        /// </summary>
        public override DTO_SZZ_ScreeningPlicUcast_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningPlicUcast_Zmenit();
    }
}
