/*
 * Serializes the whole ServiceData envelope to UTF-8 JSON bytes without extracting any single
 * member.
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
	internal class KR_JsonWriter<T> : IRequestSerializer<T>
	{
		public byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver)
		{
			JsonSerializerSettings settings = null;
			// With no resolver, settings stay null and Json.NET's default naming applies.
			if (contractResolver != null)
			{
				settings = new JsonSerializerSettings()
				{
					ContractResolver = new KRP_ServiceDataContractResolver(contractResolver.Mapping())
				};
			}

			string data = JsonConvert.SerializeObject(source, settings);

			return Encoding.UTF8.GetBytes(data);
		}
	}
}
