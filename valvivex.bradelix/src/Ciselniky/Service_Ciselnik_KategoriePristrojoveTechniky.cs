/*
 * Prepares the equipment-category code-list request, bound to CISELNIK_KATEGORIE_PT and
 * KRP_ServiceDataContractResolver with no audit logging. The constructor fixes Ucel in the request
 * info, and FromXml turns the XML body into DTO_Ciselnik_KategoriePristojoveTechniky held in
 * ZadostData.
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
  internal class Service_Ciselnik_KategoriePristrojoveTechniky : ServiceData<DTO_Ciselnik_KategoriePristojoveTechniky>, IServiceExecutor
  {
    protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.CISELNIK_KATEGORIE_PT;
    public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

    public override DTO_Ciselnik_KategoriePristojoveTechniky ZadostData { get; set; } = new DTO_Ciselnik_KategoriePristojoveTechniky();
    public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    public override bool? AuditLogRequired { get; protected set; } = false;

    /// <summary>
    /// ZadostInfo was created by its initializer, so the cast succeeds and only Ucel needs filling
    /// in here.
    /// </summary>
    public Service_Ciselnik_KategoriePristrojoveTechniky()
    {
      (ZadostInfo as DTO_Common_ZadostInfo).Ucel = "Aktualizace číselníků";
    }

    public override bool FromXml(string xml)
    {
      try
      {
        // With null input, ZadostData ends up null and true is returned. Callers cannot tell this
        // case from a successful parse by the return value alone.
        ZadostData = xml != null ? this.DeserializeXml<DTO_Ciselnik_KategoriePristojoveTechniky>(xml) : null;
      }
      catch (XmlException ex)
      {
        // Any exception, XML or otherwise, is stored for the caller in LastException, and false is
        // returned.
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
