/*
 * Supplies the multipart form content for Service_ZtotozneniHromadne requests, acting both as the
 * client that MultiPartManager discovers by reflection and as the writer that the client returns.
 */
using valvivex.bradelix.KRP;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.CommonData
{
    [ComVisible(false)]
    internal class ZtotozneniMultiPartWriter : Common.IMultiPartClient<DTO_KRP_Ztotozneni_Zadost>, Common.IMultiPartWriter<DTO_KRP_Ztotozneni_Zadost>
    {
        public Dictionary<string, string> GetAdditionalContent(ServiceData<DTO_KRP_Ztotozneni_Zadost> source)
        {
            // Three ZadostData values become form fields under their dotted names, and
            // RegistrovatOdber is sent as its ToString text.
            return new Dictionary<string, string>
                       {
                           {"ZadostData.RegistrovatOdber", source.ZadostData.RegistrovatOdber.ToString()},
                           {"ZadostData.UzivatelJmenoPrijmeni", source.ZadostData.UzivatelJmenoPrijmeni},
                           {"ZadostData.UzivatelLogin", source.ZadostData.UzivatelLogin},
                       };
        }

        public Dictionary<string, string> GetAdditionalFiles(ServiceData<DTO_KRP_Ztotozneni_Zadost> source)
        {
            // The file path is both key and value, so AddFile receives the same path twice.
            return new Dictionary<string, string>
                       {
                           {source.ZadostData.FilePath, source.ZadostData.FilePath}
                       };
        }

        public bool IsMine(ServiceData<DTO_KRP_Ztotozneni_Zadost> source)
        {
            // Only sources that are Service_ZtotozneniHromadne, or derive from it, are claimed.
            // Any other source for this request type is left to the next client.
            return source as Service_ZtotozneniHromadne != null;
        }

        public Common.IMultiPartWriter<DTO_KRP_Ztotozneni_Zadost> GetMultiPartWriter()
        {
            // Returns itself, so client and writer are one instance.
            return this;
        }
    }
}
