/*
 * Changes an existing electronic-communication message. FromXml deserializes
 * DTO_DU_Zasilka_Zmenit, DU_JsonWriter is the request serializer, and SendRequest sets a
 * ZasilkaContentTransformer for the target server before the base send.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.DU
{
  [ComVisible(false)]
  internal class Service_ZmenitZasilku : ServiceData<DTO_DU_Zasilka_Zmenit>, IServiceExecutor
  {
    protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.DU_ZASILKA_ZMENIT_ZASILKU;
    public override IServiceDataContractResolver ContractResolver { get; } = new DU_ServiceDataContractResolver();

    public override DTO_DU_Zasilka_Zmenit ZadostData { get; set; } = new DTO_DU_Zasilka_Zmenit();
    public override IRequestContext ZadostInfo { get; protected set; }
    /// <summary>
    /// GuidID and VerzeRadku are marked JsonIgnore in the DTO, so the JSON writer leaves them out.
    /// They carry QueryProperty names id and verze instead.
    /// </summary>
    protected override IRequestSerializer<DTO_DU_Zasilka_Zmenit> RequestSerializer { get; set; } = new DU_JsonWriter<DTO_DU_Zasilka_Zmenit>();
    protected override IContentTransformer ContentTransformer { get; set; }

    public override int SendRequest(IContractConfig config, IServiceContract contract)
    {
      // Replaced on every send. A null config falls back to server ID 1.
      ContentTransformer = new ZasilkaContentTransformer(config != null ? config.ServerID : 1);
      return base.SendRequest(config, contract);
    }

    public override bool FromXml(string xml)
    {
      try
      {
        ZadostData = this.DeserializeXml<DTO_DU_Zasilka_Zmenit>(xml);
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
      // A null result from the deserializer gives false with LastException left unchanged.
      return ZadostData != null;
    }
  }
}
