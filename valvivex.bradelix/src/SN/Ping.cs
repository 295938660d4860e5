/*
 * Request wrapper for the notification ping service. The request DTO has no fields, so XML whose
 * root is data deserializes to an empty object. Unlike the catalogue and send wrappers, this one
 * asks for text/plain. It pairs a plain-text response handler with a plain-text content
 * transformer and leaves RequestSerializer and ContractResolver without an initializer.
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
    /// Data požadavku ping.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_SN_Ping
    {
    }

    /// <summary>
    /// Wrapper metamodulu a sluzby.
    /// </summary>
    [ComVisible(false)]
    class Service_Notifikace_Ping : ServiceData<DTO_SN_Ping>, IServiceExecutor
    {
        /// <inheritdoc/>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.NOTIFIKACE_PING;

        /// <inheritdoc/>
        public override IServiceDataContractResolver ContractResolver { get; }

        /// <inheritdoc/>
        protected override IRequestSerializer<DTO_SN_Ping> RequestSerializer { get; set; }

        /// <inheritdoc/>
        protected override string ResponseAccept { get; set; } = "text/plain";

        /// <inheritdoc/>
        protected override IHttpResponseHandler ResponseHandler { get; set; } = new PlainTextHttpResponseHandler();

        /// <inheritdoc/>
        protected override IContentTransformer ContentTransformer { get; set; } = new PlainTextContentTransformer();

        /// <inheritdoc/>
        public override DTO_SN_Ping ZadostData { get; set; } = new DTO_SN_Ping();

        /// <inheritdoc/>
        public override IRequestContext ZadostInfo { get; protected set; }

        /// <inheritdoc/>
        public override bool FromXml(string xml)
        {
            try
            {
                // The body carries no data, so in effect this step only checks that the XML can be
                // read as DTO_SN_Ping.
                ZadostData = this.DeserializeXml<DTO_SN_Ping>(xml);
            }
            catch (XmlException exc)
            {
                // Parse errors and any other failures both end with the exception stored in
                // LastException and false returned.
                LastException = exc;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }
            // The result is also false when the deserializer returns null without throwing.
            return ZadostData != null;
        }
    }
}
