/*
 * Invalidates a message by its id and row version. FromXml deserializes DTO_DU_Zasilka_Zneplatnit
 * into ZadostData, and DU_JsonWriter is the request serializer. The base SendRequest is used
 * unchanged, and no content transformer is set.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.DU
{
  [ComVisible(false)]
  internal class Service_ZneplatnitZasilku : ServiceData<DTO_DU_Zasilka_Zneplatnit>, IServiceExecutor
  {
    protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.DU_ZASILKA_ZNEPLATNIT_ZASILKU;
    public override IServiceDataContractResolver ContractResolver { get; } = new DU_ServiceDataContractResolver();

    public override DTO_DU_Zasilka_Zneplatnit ZadostData { get; set; } = new DTO_DU_Zasilka_Zneplatnit();
    public override IRequestContext ZadostInfo { get; protected set; }
    /// <summary>
    /// Here id and verzeRadku carry both JsonProperty and QueryProperty attributes and no
    /// JsonIgnore, so the JSON writer does not drop them.
    /// </summary>
    protected override IRequestSerializer<DTO_DU_Zasilka_Zneplatnit> RequestSerializer { get; set; } = new DU_JsonWriter<DTO_DU_Zasilka_Zneplatnit>();

    public override bool FromXml(string xml)
    {
      try
      {
        ZadostData = this.DeserializeXml<DTO_DU_Zasilka_Zneplatnit>(xml);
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
      // True only when deserialization produced an object. Thrown failures go to LastException.
      return ZadostData != null;
    }
  }
}
