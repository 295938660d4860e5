/*
 * Parses a JSON text into a Newtonsoft JObject with date parsing turned off, so date-like strings
 * stay plain strings.
 */
using System.Runtime.ConstrainedExecution;
using System.ServiceModel.Web;
using System.Security.Principal;
using System.Management;
using System.IO;
using System.Web.Hosting;

namespace valvivex.servercorelib
{
	public class JObjectParser
	{
		public static Newtonsoft.Json.Linq.JObject Parse(string inputJsonString)
		{
			Newtonsoft.Json.Linq.JObject jo;

			using (StringReader stringReader = new StringReader(inputJsonString))
			{
				Newtonsoft.Json.JsonReader jsonReader = new Newtonsoft.Json.JsonTextReader(stringReader);
				//DateParseHadnling default voláno převod na event_time, sample_time a nebo jiná taková kolovina
				jsonReader.DateParseHandling = Newtonsoft.Json.DateParseHandling.None;
				// Load reads one JSON object from the reader and throws if the text does not start
				// with an object.
				jo = Newtonsoft.Json.Linq.JObject.Load(jsonReader);
			}
			return jo;
		}
	}
}
