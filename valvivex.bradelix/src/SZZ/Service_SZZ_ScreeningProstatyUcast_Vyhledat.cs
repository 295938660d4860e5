/*
 * Sets up the search request whose payload is DTO_SZZ_ScreeningProstatyUcast_Vyhledat. It is the
 * only Ucast service in this folder that overrides ModifyRequestQuery. FromXml loads ZadostData
 * from XML, SZZ_JsonWriter serializes it, and JsonContentTransformer handles the content.
 * SZZ_SCREENING_PROSTATY_UCAST_VYHLEDAT identifies the service.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUcast_Vyhledat
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUcast_Vyhledat : ServiceData<DTO_SZZ_ScreeningProstatyUcast_Vyhledat>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    protected override string ModifyRequestQuery(string pathString)
    {
        // The path string comes back unchanged, so this override adds nothing to the request query
        // and alters nothing in it.
        return pathString;
    }

    public override bool FromXml(string xml)
    {
        try
        {
            // If DeserializeXml throws, this assignment never runs, and ZadostData keeps its
            // previous or initial empty value.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUcast_Vyhledat>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // Both catch branches store the exception and return false, so a parse failure and any
            // other failure look the same to the caller apart from LastException.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_VYHLEDAT;

    /// <summary>
    /// This property is get-only, so the resolver cannot be swapped after construction.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUcast_Vyhledat> RequestSerializer { get; set; } = new Common.SZZ_JsonWriter<DTO_SZZ_ScreeningProstatyUcast_Vyhledat>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUcast_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUcast_Vyhledat();
}//endclass
