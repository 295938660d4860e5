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
  internal class SN_JsonWriter<T> : IRequestSerializer<T>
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
      
      // Without a resolver the settings stay null, so Json.NET's default contract is used.
      if (contractResolver != null)
          settings = new JsonSerializerSettings
          {
            ContractResolver = new DU_ServiceDataContractResolver(contractResolver.Mapping())
          };

        // The "zadostData" node (ServiceData.ZadostData) may be missing; then the result is an empty array.
        var jsonData = JObject.Parse(JsonConvert.SerializeObject(source, settings))["zadostData"]
                    ?.ToString(Formatting.Indented);
      if (!jsonData.IsNullOrEmpty())
      {
        return Encoding.UTF8.GetBytes(jsonData);
      }
      return new byte[0];
    }
  }
}
