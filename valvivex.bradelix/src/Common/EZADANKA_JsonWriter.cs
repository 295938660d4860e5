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
  internal class EZADANKA_JsonWriter<T> : IRequestSerializer<T>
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

      // A null resolver is swapped for an empty-mapping one, so Mapping() below is never called on
      // null.
      if (contractResolver == null)
        contractResolver = new EZADANKA_ServiceDataContractResolver(null);
      // A resolver that is already an IContractResolver is used as it is; any other one is wrapped
      // so that only its mapping is kept.
      settings = new JsonSerializerSettings
      {
        ContractResolver = contractResolver as IContractResolver ?? new EZADANKA_ServiceDataContractResolver(contractResolver.Mapping())
      };

      // Only the "ZadostData" node is sent. When it is missing, ?. gives null and an empty array
      // comes back.
      var jsonData = JObject.Parse(JsonConvert.SerializeObject(source, settings))["ZadostData"]
                    ?.ToString(Formatting.Indented);
      if (!jsonData.IsNullOrEmpty())
      {
        return Encoding.UTF8.GetBytes(jsonData);
      }
      // An empty array, not null, means no request data.
      return new byte[0];
    }
  }
}
