/*
 * Sends a new electronic-communication message. FromXml deserializes DTO_DU_Zasilka_Ulozit into
 * ZadostData, DU_JsonWriter is the request serializer, and SendRequest assigns a
 * ZasilkaContentTransformer for the configured server before the base send runs.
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
  internal class Service_UlozZasilku : ServiceData<DTO_DU_Zasilka_Ulozit>, IServiceExecutor
  {
    protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.DU_ZASILKA_ULOZIT_ZASILKU;
    public override IServiceDataContractResolver ContractResolver { get; } = new DU_ServiceDataContractResolver();

    /// <summary>
    /// DTO_DU_Zasilka_Ulozit adds nothing to DTO_DU_Zasilka. Its Ispzs getter falls back to
    /// ComStarterCore.ServerCoreService.AisType when no value was set.
    /// </summary>
    public override DTO_DU_Zasilka_Ulozit ZadostData { get; set; } = new DTO_DU_Zasilka_Ulozit();
    public override IRequestContext ZadostInfo { get; protected set; }
    protected override IRequestSerializer<DTO_DU_Zasilka_Ulozit> RequestSerializer { get; set; } = new DU_JsonWriter<DTO_DU_Zasilka_Ulozit>();
    protected override IContentTransformer ContentTransformer { get; set; }

    public override int SendRequest(IContractConfig config, IServiceContract contract)
    {
      // The transformer is recreated on each call from config.ServerID, or from server 1 when
      // config is null.
      ContentTransformer = new ZasilkaContentTransformer(config != null ? config.ServerID : 1);
      return base.SendRequest(config, contract);
    }

    public override bool FromXml(string xml)
    {
      try
      {
        ZadostData = this.DeserializeXml<DTO_DU_Zasilka_Ulozit>(xml);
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
      // Returns false without setting LastException when DeserializeXml yields null instead of
      // throwing.
      return ZadostData != null;
    }
  }
}
