/*
 * Holds a KRP_NOTIFIKACE_ZRUSIT_ODBER request for the ServiceData base. FromXml parses XML into
 * ZadostData and reports the outcome as a bool.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.KRP
{
    [ComVisible(false)]
    [Serializable]
    internal class Service_ZrusitOdber : ServiceData<DTO_KRP_Zrusit_Odber>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// Returns true only when DeserializeXml neither throws nor returns null. On a throw,
        /// ZadostData keeps its prior value and LastException holds the cause.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_KRP_Zrusit_Odber>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }
            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_NOTIFIKACE_ZRUSIT_ODBER;

        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();
        public override DTO_KRP_Zrusit_Odber ZadostData { get; set; } = new DTO_KRP_Zrusit_Odber();
        /// <summary>
        /// Defaults to a new DTO_Common_ZadostInfo, and the protected setter keeps outside code
        /// from replacing it.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    }
}
