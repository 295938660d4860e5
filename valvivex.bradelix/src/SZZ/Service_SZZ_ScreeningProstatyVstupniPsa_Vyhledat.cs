/*
 * Sets up the search request whose payload is DTO_SZZ_ScreeningProstatyVstupniPsa_Vyhledat. It is
 * the only VstupniPsa service here that overrides ModifyRequestQuery and the only one that writes
 * with SZZ_JsonWriter instead of ELP_JsonWriter. FromXml loads ZadostData from XML and
 * JsonContentTransformer handles the content. SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_VYHLEDAT
 * identifies the service.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyVstupniPsa_Vyhledat
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyVstupniPsa_Vyhledat : ServiceData<DTO_SZZ_ScreeningProstatyVstupniPsa_Vyhledat>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    protected override string ModifyRequestQuery(string pathString)
    {
        // The path string is returned unchanged, so this override leaves the request query exactly
        // as it was passed in.
        return pathString;
    }

    public override bool FromXml(string xml)
    {
        try
        {
            // ZadostData is reassigned only when this call returns. A throw keeps the earlier
            // value.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyVstupniPsa_Vyhledat>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // Both catch branches record the exception in LastException and return false, so a
            // malformed document and another failure look identical through the return value.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_VYHLEDAT;

    /// <summary>
    /// This property is get-only, so the resolver cannot be swapped once the object exists.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyVstupniPsa_Vyhledat> RequestSerializer { get; set; } = new Common.SZZ_JsonWriter<DTO_SZZ_ScreeningProstatyVstupniPsa_Vyhledat>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyVstupniPsa_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyVstupniPsa_Vyhledat();
}//endclass
