/*
 * Sets up the service request whose payload is DTO_SZZ_ScreeningProstatyVstupniPsa_Zalozit.
 * FromXml fills ZadostData from XML, ELP_JsonWriter serializes the request, and
 * JsonContentTransformer handles the content. SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZALOZIT names the
 * service. ZadostData begins as an empty DTO, so it is not null before FromXml runs.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyVstupniPsa_Zalozit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyVstupniPsa_Zalozit : ServiceData<DTO_SZZ_ScreeningProstatyVstupniPsa_Zalozit>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // The new DTO is stored only after deserialization succeeds. On an exception,
            // ZadostData stays as it was.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyVstupniPsa_Zalozit>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // Malformed XML and any other exception both leave the exception in LastException and
            // make the method return false, with no rethrow.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZALOZIT;

    /// <summary>
    /// This property is get-only, so the resolver is fixed for the lifetime of the instance.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyVstupniPsa_Zalozit> RequestSerializer { get; set; } = new Common.ELP_JsonWriter<DTO_SZZ_ScreeningProstatyVstupniPsa_Zalozit>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyVstupniPsa_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyVstupniPsa_Zalozit();
}//endclass
