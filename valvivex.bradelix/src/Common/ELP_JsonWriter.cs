/*
 * Serializes a ServiceData envelope and returns only its ZadostData member as UTF-8 bytes;
 * PrepareData is virtual so subclasses can replace this step.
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
	internal class ELP_JsonWriter<T> : IRequestSerializer<T>
	{
		public virtual byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver)
		{
			JsonSerializerSettings settings = null;
			// Without a resolver the settings stay null and Json.NET's default naming applies.
			if (contractResolver != null)
			{
				settings = new JsonSerializerSettings()
				{
					ContractResolver = new ELP_ServiceDataContractResolver(contractResolver.Mapping())
				};
			}

			// Serialize object to JobjecT ...
			JObject rc = JObject.Parse(JsonConvert.SerializeObject(source, settings));
			// ... And get data
			string data = (rc["ZadostData"] ?? rc["zadostData"])?.ToString();

			return Encoding.UTF8.GetBytes(data);
		}
	}
}
