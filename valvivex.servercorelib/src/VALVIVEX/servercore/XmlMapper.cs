using System.ServiceModel.Channels;

namespace valvivex.servercore
{
    /// <summary>
    /// Maps text/xml and application/xml bodies to XML and JSON to JSON, the rest to raw bytes, as .NET
    /// does without a mapper; Mono without one takes text/xml (what the clients send) as raw bytes.
    /// </summary>
    public class XmlMapper : WebContentTypeMapper
    {
        public override WebContentFormat GetMessageFormatForContentType(string contentType)
        {
            var type = (contentType ?? "").Split(';')[0].Trim().ToLowerInvariant();
            return type.EndsWith("/xml") ? WebContentFormat.Xml : type.EndsWith("/json") ? WebContentFormat.Json : WebContentFormat.Raw;
        }
    }
}
