/*
 * Sets up the service request whose payload is DTO_SZZ_ScreeningProstatyUrologicke_Zmenit. FromXml
 * loads ZadostData from XML, ELP_JsonWriter writes the request, and JsonContentTransformer handles
 * the content. SZZ_SCREENING_PROSTATY_UROLOGICKE_ZMENIT identifies the service. ZadostData holds
 * an empty DTO until FromXml replaces it.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUrologicke_Zmenit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUrologicke_Zmenit : ServiceData<DTO_SZZ_ScreeningProstatyUrologicke_Zmenit>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // ZadostData is replaced only if DeserializeXml returns normally. Otherwise the value
            // it held before is kept.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUrologicke_Zmenit>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // An XML exception and any other exception are handled alike: the exception is stored
            // in LastException and false is returned instead of being rethrown.
            LastException = exception;
            return false;
        }
        catch (Exception exception)
        {
            LastException = exception;
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZMENIT;

    /// <summary>
    /// This property is get-only, so the resolver cannot be replaced after construction.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUrologicke_Zmenit> RequestSerializer { get; set; } = new Common.ELP_JsonWriter<DTO_SZZ_ScreeningProstatyUrologicke_Zmenit>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUrologicke_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUrologicke_Zmenit();
}//endclass
