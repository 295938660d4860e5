using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.Common
{
  /// <summary>
  /// Třída určená pro serializaci dat žádosti do formátu vyžadovaného servisem v JSON formátu
  /// </summary>
  /// <typeparam name="T"><see cref="Zadost{TDetailZadosti}"/> kde TDetailZadosti je dědicem <see cref="DetailZadosti"/> </typeparam>
  [ComVisible(false)]
  internal class SZZ_JsonWriter<T> : IRequestSerializer<T>
  {
    /// <summary>
    /// Převaděč XEntity + XRequestData na formát JSON data
    /// </summary>
    /// <param name="source">objekt <see cref="ServiceData{T}"/></param>
    /// <param name="contractResolver">není potřeba</param>
    /// <returns>Data ve formátu JSON dat, která reprezentuje obsah žádosti veřejné služby.</returns>
    public byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver)
    {
      JsonSerializerSettings settings = null;

      // A null resolver is replaced so that Mapping() always has an object to call.
      if (contractResolver == null)
        contractResolver = new SZZ_ServiceDataContractResolver(null);
      settings = new JsonSerializerSettings
      {
        ContractResolver = new SZZ_ServiceDataContractResolver(contractResolver.Mapping())
      };

      // There is no null check: when "ZadostData" is missing this throws instead of returning
      // empty.
      var jsonData = JObject.Parse(JsonConvert.SerializeObject(source, settings))["ZadostData"]
                    .ToString(Formatting.Indented);
      
      return Encoding.UTF8.GetBytes(jsonData);
    }
  }
}
