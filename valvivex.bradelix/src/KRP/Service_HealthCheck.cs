/*
 * A KRP health-check service whose request needs no parsing: it is tied to
 * ServicesEnum.KRP_HEALTH, uses the KRP contract resolver and starts with a fresh
 * DTO_Common_Health_Simple and DTO_Common_ZadostInfo. FromXml ignores its input and always returns
 * true, so ZadostData stays the default instance.
 */
using System;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.KRP
{
  [Serializable]
  [System.Runtime.InteropServices.ComVisible(false)]
  internal class Service_HealthCheck : ServiceData<DTO_Common_Health_Simple>, Interfaces.IServiceExecutor,
    Interfaces.IServiceContract
  {
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HEALTH;

    public override Interfaces.IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

    /// <inheritdoc />
    public override DTO_Common_Health_Simple ZadostData { get; set; } = new DTO_Common_Health_Simple();

    /// <inheritdoc />
    public override Interfaces.IRequestContext ZadostInfo { get; protected set; } =
    new DTO_Common_ZadostInfo();

    /// <inheritdoc />
    public override bool FromXml( string xml ) => true;
  }
}
