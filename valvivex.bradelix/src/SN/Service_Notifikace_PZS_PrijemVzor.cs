/*
 * Request wrapper for the PZS receive service, mapped to NOTIFIKACE_PZS_PRIJEM_VZOR and typed on
 * DTO_SN_Notifikace_PZS_Prijem. FromXml turns the caller's XML into ZadostData, and the request
 * body is produced by SN_JsonWriter with a JSON content transformer. ContractResolver has neither
 * an initializer nor a setter, so it stays null.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.SN
{
    /// <summary>
    /// Wrapper metamodulu a sluzby.
    /// </summary>
    [ComVisible(false)]
    class Service_Notifikace_PZS_PrijemVzor : ServiceData<DTO_SN_Notifikace_PZS_Prijem>, IServiceExecutor
    {
        /// <inheritdoc/>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.NOTIFIKACE_PZS_PRIJEM_VZOR;

        /// <inheritdoc/>
        protected override Interfaces.IRequestSerializer<DTO_SN_Notifikace_PZS_Prijem> RequestSerializer { get; set; } = new SN_JsonWriter<DTO_SN_Notifikace_PZS_Prijem>();

        /// <inheritdoc/>
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <inheritdoc/>
        public override IServiceDataContractResolver ContractResolver { get; }

        /// <inheritdoc/>
        public override DTO_SN_Notifikace_PZS_Prijem ZadostData { get; set; } = new DTO_SN_Notifikace_PZS_Prijem();

        /// <inheritdoc/>
        public override IRequestContext ZadostInfo { get; protected set; }

        /// <inheritdoc/>
        public override bool FromXml(string xml)
        {
            try
            {
                // If this throws, ZadostData is not reassigned and keeps the instance it had
                // before.
                ZadostData = this.DeserializeXml<DTO_SN_Notifikace_PZS_Prijem>(xml);
            }
            catch (XmlException exc)
            {
                // Both catch blocks behave the same way: they store the exception in LastException
                // for the caller and return false.
                LastException = exc;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }
            // Success requires a non-null deserialized object.
            return ZadostData != null;
        }
    }
}
