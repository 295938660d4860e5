/*
 * Request wrapper for the notification send service, typed on DTO_SN_Notifikace_Odelat. It follows
 * the same pattern as the PZS receive wrapper. FromXml parses the request XML into ZadostData, and
 * SN_JsonWriter writes the outgoing body together with a JSON content transformer.
 * ContractResolver and ZadostInfo have no initializer.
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
    class Service_Notifikace_Odeslat : ServiceData<DTO_SN_Notifikace_Odelat>, IServiceExecutor
    {
        /// <inheritdoc/>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.NOTIFIKACE_ODESLAT;

        /// <inheritdoc/>
        protected override IRequestSerializer<DTO_SN_Notifikace_Odelat> RequestSerializer { get; set; } = new SN_JsonWriter<DTO_SN_Notifikace_Odelat>();

        /// <inheritdoc/>
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <inheritdoc/>
        public override IServiceDataContractResolver ContractResolver { get; }

        /// <inheritdoc/>
        public override DTO_SN_Notifikace_Odelat ZadostData { get; set; } = new DTO_SN_Notifikace_Odelat();

        /// <inheritdoc/>
        public override IRequestContext ZadostInfo { get; protected set; }

        /// <inheritdoc/>
        public override bool FromXml(string xml)
        {
            try
            {
                // A successful parse replaces the default instance created at construction.
                ZadostData = this.DeserializeXml<DTO_SN_Notifikace_Odelat>(xml);
            }
            catch (XmlException exc)
            {
                // Whether the XML is malformed or some other error occurs, the exception is kept
                // in LastException and false is returned.
                LastException = exc;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }
            // A null result from the deserializer is treated as failure too.
            return ZadostData != null;
        }
    }
}
