/*
 * Binds ELP_CISELNIKY_SEZNAM to DTO_ELP_Ciselniky request data, with a JSON transformer using
 * "ciselnik" as its array name and no audit log. No request serializer is assigned here, unlike in
 * the content service.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.ELP
{
    [ComVisible(false)]
    internal class Service_ELP_CiselnikSeznam 
        : ServiceData<DTO_ELP_Ciselniky>, IServiceExecutor, IServiceContract
    {

        protected override ServicesEnum AssignedService { get; set; } 
            = ServicesEnum.ELP_CISELNIKY_SEZNAM;

        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer() { ArrayName = "ciselnik" };

        public override DTO_ELP_Ciselniky ZadostData { get; set; } = new DTO_ELP_Ciselniky();

        public override bool? AuditLogRequired { get; protected set; } = false;

        /// <summary>
        /// Left without an initializer, so it stays null unless it is set elsewhere.
        /// </summary>
        protected override IRequestSerializer<DTO_ELP_Ciselniky> RequestSerializer { get; set; }
        public override IServiceDataContractResolver ContractResolver { get; }
        public override IRequestContext ZadostInfo { get; protected set; }
        public override bool FromXml(string xml)
        {
            try
            {
                // A null xml yields an empty DTO instead of a failure, so a listing without a
                // request body still succeeds. Any exception is stored in LastException, and the
                // method returns false.
                ZadostData = xml != null 
                    ? DeserializeXml<DTO_ELP_Ciselniky>(xml) 
                    : new DTO_ELP_Ciselniky();
            }
            catch (System.Xml.XmlException e)
            {
                LastException = e;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }
            return ZadostData != null;
        }
    }
}
