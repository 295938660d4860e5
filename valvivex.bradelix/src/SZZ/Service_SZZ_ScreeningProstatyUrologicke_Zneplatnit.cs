/*
 * Sets up one service request whose payload is DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu,
 * shared with the Obnovit and Zpochybnit Urologicke services. FromXml fills ZadostData from XML,
 * ELP_JsonWriter serializes the request, and JsonContentTransformer handles the content.
 * SZZ_SCREENING_PROSTATY_UROLOGICKE_ZNEPLATNIT identifies the service.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUrologicke_Zneplatnit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUrologicke_Zneplatnit : ServiceData<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // A failed deserialization skips this assignment, so ZadostData keeps its earlier or
            // initial empty DTO.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // Both catch branches put the exception into LastException and return false. Callers
            // distinguish an XML error from any other error only by inspecting LastException.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZNEPLATNIT;

    /// <summary>
    /// This property is get-only, so the resolver stays fixed for each instance.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu> RequestSerializer { get; set; } = new Common.ELP_JsonWriter<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu();
}//endclass
