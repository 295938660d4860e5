/*
 * Sets up the search request whose payload is DTO_SZZ_ScreeningProstatyUrologicke_Vyhledat. It is
 * the only Urologicke service here that overrides ModifyRequestQuery and the only one that uses
 * SZZ_JsonWriter instead of ELP_JsonWriter. FromXml fills ZadostData from XML and
 * JsonContentTransformer handles the content. SZZ_SCREENING_PROSTATY_UROLOGICKE_VYHLEDAT
 * identifies the service.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUrologicke_Vyhledat
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUrologicke_Vyhledat : ServiceData<DTO_SZZ_ScreeningProstatyUrologicke_Vyhledat>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    protected override string ModifyRequestQuery(string pathString)
    {
        // Returns the path string unchanged, so the request query is neither extended nor altered
        // by this override.
        return pathString;
    }

    public override bool FromXml(string xml)
    {
        try
        {
            // If this call throws, ZadostData is not reassigned and keeps its previous value.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUrologicke_Vyhledat>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // Malformed XML and other exceptions both leave the exception in LastException and
            // return false. Only the type of LastException tells the two apart.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_VYHLEDAT;

    /// <summary>
    /// This property is get-only, so the resolver is set once per instance.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUrologicke_Vyhledat> RequestSerializer { get; set; } = new Common.SZZ_JsonWriter<DTO_SZZ_ScreeningProstatyUrologicke_Vyhledat>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUrologicke_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUrologicke_Vyhledat();
}//endclass
