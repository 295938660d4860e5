/*
 * Fetches one electronic-communication message. FromXml reads DTO_DU_Zasilka_Dej and builds a
 * DTO_Common_ZadostUri whose Id is the message's ZasilkaID. SendRequest installs a
 * ZasilkaContentTransformer before handing off to the base ServiceData send. ZadostInfo stays null
 * until FromXml succeeds.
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
  internal class Service_DejZasilku : ServiceData<DTO_DU_Zasilka_Dej>, IServiceExecutor
  {
    protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.DU_ZASILKA_DEJ_ZASILKU;
    public override IServiceDataContractResolver ContractResolver { get; } = new DU_ServiceDataContractResolver();

    public override DTO_DU_Zasilka_Dej ZadostData { get; set; } = new DTO_DU_Zasilka_Dej();
    public override IRequestContext ZadostInfo { get; protected set; }
    protected override IRequestSerializer<DTO_DU_Zasilka_Dej> RequestSerializer { get; set; }
    protected override IContentTransformer ContentTransformer { get; set; }

    public override int SendRequest(IContractConfig config, IServiceContract contract)
    {
      // A new transformer is created on every send from the passed config's ServerID. With a null
      // config, server ID 1 is used.
      ContentTransformer = new ZasilkaContentTransformer(config != null ? config.ServerID : 1);
      return base.SendRequest(config, contract);
    }

    public override bool FromXml(string xml)
    {
      try
      {
        ZadostData = this.DeserializeXml<DTO_DU_Zasilka_Dej>(xml);
        // If DeserializeXml returns null, reading ZasilkaID throws NullReferenceException. The
        // general catch then stores it in LastException and returns false, so a successful return
        // always has ZadostInfo set.
        ZadostInfo = new valvivex.bradelix.DTO.DTO_Common_ZadostUri { Id = ZadostData.ZasilkaID };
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
      return ZadostData != null;
    }
  }
}
