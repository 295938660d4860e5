/*
 * Prepares the certified-course code-list request for the shared ServiceData pipeline. The
 * instance is bound to CISELNIK_CERTIFIKOVANY_KURZ and KRP_ServiceDataContractResolver, carries a
 * fixed Ucel text and no audit logging, and FromXml fills ZadostData from the incoming XML.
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
  internal class Service_Ciselnik_CertifikovanyKurz : ServiceData<DTO_Ciselnik_CertifikovanyKurz>, IServiceExecutor
  {
    protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.CISELNIK_CERTIFIKOVANY_KURZ;
    public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

    public override DTO_Ciselnik_CertifikovanyKurz ZadostData { get; set; } = new DTO_Ciselnik_CertifikovanyKurz();
    public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    public override bool? AuditLogRequired { get; protected set; } = false;

    /// <summary>
    /// Property initializers run before this body, so ZadostInfo already holds a
    /// DTO_Common_ZadostInfo here and the as-cast does not yield null.
    /// </summary>
    public Service_Ciselnik_CertifikovanyKurz()
    {
      (ZadostInfo as DTO_Common_ZadostInfo).Ucel = "Aktualizace číselníků";
    }

    public override bool FromXml(string xml)
    {
      try
      {
        // A null xml is accepted, not rejected: ZadostData becomes null and the method still
        // returns true.
        ZadostData = xml != null ? this.DeserializeXml<DTO_Ciselnik_CertifikovanyKurz>(xml) : null;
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
      return true;
    }
  }
}
