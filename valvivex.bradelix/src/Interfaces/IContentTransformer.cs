/*
 * Converts response content, given as JSON text or raw bytes, into content data, with settings for
 * the XML root and array names.
 */
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(false)]
    interface IContentTransformer
    {
        string XmlRootName { get; }
        bool WriteArrayAttribute { get; }
        string ArrayName { get; set; }
        string ToContentData(string jsonFormat);

        string ToContentData(byte[] data);
    }
}
