using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules.Common.Data;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// Reads what the FHIR-to-PDF conversion needs to know about a referral: its code and id,
    /// taken from the caller or from the FHIR bundle itself, and whether attachments are included.
    /// </summary>
    [ComVisible(false)]
    internal class SimpleFhirTransformer
    {
        private readonly string _kod;
        private readonly string _id;
        private readonly bool _includeAttachments;

        public SimpleFhirTransformer(string kod, string id, bool includeAttachments)
        {
            _kod = kod;
            _id = id;
            _includeAttachments = includeAttachments;
        }

        /// <summary>
        /// From a Base64 FHIR JSON document: the bundle's identifier value is the code and its id the id.
        /// </summary>
        public SimpleFhirTransformer(string base64Content)
        {
            try
            {
                var json = JObject.Parse(System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(base64Content ?? "")));
                _kod = (string)json["identifier"]?["value"];
                _id = (string)json["id"];
            }
            catch (System.Exception)
            {
                // Not a FHIR JSON document: the conversion gets no referral details.
            }
        }

        public DTO_Common_ConvertMetadata GetConvertMetadata(int serverId)
        {
            return new DTO_Common_ConvertMetadata
            {
                ServerId = serverId,
                IncludeAttachments = _includeAttachments,
                eZadanka = new DTO_Common_ConvertMetadataZadanka { Kod = _kod, Id = _id },
            };
        }
    }
}
