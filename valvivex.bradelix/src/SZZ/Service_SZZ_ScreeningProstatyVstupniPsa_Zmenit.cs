/*
 * Sets up the service request whose payload is DTO_SZZ_ScreeningProstatyVstupniPsa_Zmenit. FromXml
 * loads ZadostData from XML, ELP_JsonWriter writes the request, and JsonContentTransformer handles
 * the content. SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZMENIT identifies the service. ZadostData holds
 * an empty DTO until a successful FromXml replaces it.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyVstupniPsa_Zmenit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyVstupniPsa_Zmenit : ServiceData<DTO_SZZ_ScreeningProstatyVstupniPsa_Zmenit>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // If DeserializeXml throws, ZadostData is not touched and keeps its previous value.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyVstupniPsa_Zmenit>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // XML errors and other exceptions are treated alike: the exception is stored in
            // LastException and false is returned, so callers read LastException for the cause.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZMENIT;

    /// <summary>
    /// This property is get-only, so each instance uses one resolver throughout its life.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyVstupniPsa_Zmenit> RequestSerializer { get; set; } = new Common.ELP_JsonWriter<DTO_SZZ_ScreeningProstatyVstupniPsa_Zmenit>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyVstupniPsa_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyVstupniPsa_Zmenit();
}//endclass
