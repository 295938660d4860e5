/*
 * Serializes a ServiceData envelope with a resolver built from the caller's mapping, then parses
 * it again and returns only the text of its data member as UTF-8 bytes.
 */
using System.Text;

using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Common
{
	[ComVisible(false)]
	internal class DU_JsonWriter<T> : IRequestSerializer<T>
	{
		public byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver)
		{
			JsonSerializerSettings settings = null;
			// With no resolver, a fresh DU resolver with a null mapping stands in, so settings are
			// always built.
			if (contractResolver == null)
				contractResolver = new DU_ServiceDataContractResolver(null);

			settings = new JsonSerializerSettings() { ContractResolver = new DU_ServiceDataContractResolver(contractResolver.Mapping()) };
			string v = JObject.Parse(JsonConvert.SerializeObject(source, settings))["data"]?.ToString();
			// A missing or empty data member gives a zero-length array instead of an error.
			return v.IsNullOrEmpty() ? new byte[0] : Encoding.UTF8.GetBytes(v);
		}
	}
}
