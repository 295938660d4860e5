/*
 * Turns response content, as a string or raw bytes, into output text shaped by the XML root name,
 * the array-attribute flag and the array name.
 */
using System.Runtime.InteropServices;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    interface IDataReader
    {
        string XmlRootName { get; }
        bool WriteArrayAttribute { get; }
        string ArrayName { get; set; }
        string ToContentData(string jsonFormat);
        string ToContentData(byte[] data);
    }
}
