/*
 * Converts a JSON string to an XML string with root element `response`. Property names starting
 * with "$" are renamed to start with "_", and a top-level array is first wrapped in an object
 * under `ArrayName`. The array attribute is written, so arrays keep their shape after the
 * conversion.
 */
using System.Text.RegularExpressions;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.Common.ServerClient.DataReaders
{
    internal class JsonReader : IDataReader
    {
        public string XmlRootName { get; } = "response";

        public string ArrayName { get; set; } = "data";

        public bool WriteArrayAttribute { get; } = true;

        public string ToContentData(string jsonFormat)
        {
            // The lookahead only matches "$" that is followed by word characters and then `":`, so
            // `"$id":` becomes `"_id":`, while "$" inside values stays unchanged.
            string jsonCorrect = Regex.Replace(jsonFormat, "\\$(?=\\w*\\\":)", "_");
            JObject jObject;
            if (Helper.IsJsonArray(jsonCorrect))
            {
                JArray jArray = JArray.Parse(jsonCorrect);
                // An array cannot be converted at the top level, so `[1,2]` becomes
                // `{"data":[1,2]}` and then one `data` element for each item.
                jObject = new JObject {[ArrayName] = jArray};
            }
            else
            {
                jObject = JObject.Parse(jsonCorrect.Replace("$.", "_"));
            }

            return JsonConvert.DeserializeXNode(jObject.ToString(), XmlRootName, WriteArrayAttribute).ToString();
        }
    }
}
