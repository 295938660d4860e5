/*
 * Adds parsing of strings into XmlDocument, XDocument, JObject and JArray on top of
 * IConversionHelper_v1.
 */
using valvivex.lib.Common;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.lib.Helpers
{
    public interface IConversionHelper_v2 : IConversionHelper_v1
    {
        XmlDocument ToXml(string xmlString);
        XDocument ToXDocument(string xmlString);
        JObject ToJson(string jsonString);
        JArray ToJsonArray(string jsonString);
    }
}
