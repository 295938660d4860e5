/*
 * Ties the Obnovit request for AAA ultrasound screening to the shared ServiceData pipeline by
 * fixing its request DTO, JSON writer, content transformer, contract resolver and service enum
 * value. FromXml fills ZadostData from an XML string. Every helper is created per instance by a
 * property initializer.
 */
namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningAaaUsg_Obnovit : ServiceData<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// This value is the only member that differs from the Zneplatnit and Zpochybnit classes,
        /// which use the same DTO and writer.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_AAA_USG_OBNOVIT;

        public override DTO_SZZ_ScreeningAaaUsg_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningAaaUsg_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                // If DeserializeXml throws, the assignment is skipped and ZadostData keeps its
                // earlier value, which is an empty DTO on a new instance.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                // Both handlers store the exception and return false, so the cause is found only
                // by reading LastException.
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }

            return true;
        }
    }
}
