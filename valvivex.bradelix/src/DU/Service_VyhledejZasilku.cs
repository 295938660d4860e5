/*
 * Searches electronic-communication messages by patient, author, recipient, provider, message id
 * and date range, with optional paging. FromXml deserializes DTO_DU_Zasilka_Vyhledat, and
 * DU_JsonWriter is the request serializer.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.DU
{
  [ComVisible(false)]
  internal class Service_VyhledejZasilku : ServiceData<DTO_DU_Zasilka_Vyhledat>, IServiceExecutor
  {
    /// <summary>
    /// Keeps AssignedService out of any Newtonsoft JSON output of this object.
    /// </summary>
    [JsonIgnore]
    protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.DU_ZASILKA_VYHLEDAT_ZASILKU;
    public override IServiceDataContractResolver ContractResolver { get; } = new DU_ServiceDataContractResolver();

    public override DTO_DU_Zasilka_Vyhledat ZadostData { get; set; } = new DTO_DU_Zasilka_Vyhledat();
    public override IRequestContext ZadostInfo { get; protected set; }
    protected override IRequestSerializer<DTO_DU_Zasilka_Vyhledat> RequestSerializer { get; set; } = new DU_JsonWriter<DTO_DU_Zasilka_Vyhledat>();

    public override bool FromXml(string xml)
    {
      try
      {
        // The DTO's date setters throw when a datumod or datumdo value is null or unparseable.
        // Such input therefore ends in the general catch, with LastException set and false
        // returned.
        ZadostData = this.DeserializeXml<DTO_DU_Zasilka_Vyhledat>(xml);
      }
      catch (XmlException ex)
      {
        LastException = ex;
        return false;
      }
      catch (Exception ex)
      {
        LastException = ex;
        return false;
      }
      // No SendRequest override or content transformer here; the base send is used as is.
      return ZadostData != null;
    }
  }
}
