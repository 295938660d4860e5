/*
 * Binds ELP_RO_HISTORIE to DTO_ELP_Historie request data with a default JsonContentTransformer
 * that has no array name set. RequestSerializer has no initializer. AuditLogRequired is not
 * overridden, so the base class value applies.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.ELP
{
    [ComVisible(false)]
    internal class Service_ELP_Historie 
        : ServiceData<DTO_ELP_Historie>, IServiceExecutor, IServiceContract
    {
        protected override ServicesEnum AssignedService { get; set; } 
            = ServicesEnum.ELP_RO_HISTORIE;

        protected override IContentTransformer ContentTransformer { get; set; } 
            = new JsonContentTransformer();

        public override IServiceDataContractResolver ContractResolver { get; }

        public override DTO_ELP_Historie ZadostData { get; set; }
            = new DTO_ELP_Historie();

        protected override IRequestSerializer<DTO_ELP_Historie> RequestSerializer { get; set; }
        public override IRequestContext ZadostInfo { get; protected set; }
        public override bool FromXml(string xml)
        {
            try
            {
                // Unlike the listing service, a null xml is not replaced by an empty DTO. Failures
                // land in LastException and return false, and success needs a non-null result.
                ZadostData = DeserializeXml<DTO_ELP_Historie>(xml);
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
