/*
 * Prepares the care-type code-list request for the ServiceData pipeline. It is bound to
 * CISELNIK_DRUH_PECE and KRP_ServiceDataContractResolver, sets the same fixed Ucel text as the
 * other code-list services, and keeps AuditLogRequired false. FromXml replaces ZadostData with the
 * deserialized DTO.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.Ciselniky
{
  [Serializable]
  [ComVisible(false)]
  internal class Service_Ciselnik_DruhPece : ServiceData<DTO_Ciselnik_DruhPece>, IServiceExecutor
  {
    protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.CISELNIK_DRUH_PECE;
    public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

    public override DTO_Ciselnik_DruhPece ZadostData { get; set; } = new DTO_Ciselnik_DruhPece();
    public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    public override bool? AuditLogRequired { get; protected set; } = false;

    public Service_Ciselnik_DruhPece()
    {
      (ZadostInfo as DTO_Common_ZadostInfo).Ucel = "Aktualizace číselníků";
    }

    public override bool FromXml(string xml)
    {
      try
      {
        // Unlike the DU services, a null xml is not passed to the deserializer; it sets ZadostData
        // to null and counts as success.
        ZadostData = xml != null ? this.DeserializeXml<DTO_Ciselnik_DruhPece>(xml) : null;
      }
      catch (XmlException ex)
      {
        // Both catch blocks do the same thing: the failure is kept in LastException and reported
        // as false. ZadostData keeps its previous value because the assignment never runs.
        LastException = ex;
        return false;
      }
      catch (Exception ex)
      {
        LastException = ex;
        return false;
      }
      return true;
    }
  }
}
