/*
 * Maps every incoming content type to Raw, so WCF web endpoints receive request bodies unparsed,
 * as streams.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;

namespace valvivex.servercore
{
    public class RawMapper:
        WebContentTypeMapper
     {
         public override WebContentFormat GetMessageFormatForContentType(string contentType)
         {
             return WebContentFormat.Raw;
         }  
    }
}
