/*
 * Sets up one service request whose payload is DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu,
 * which the Zneplatnit and Zpochybnit Urologicke services also use. FromXml loads ZadostData from
 * XML. ELP_JsonWriter serializes the request, unlike the SZZ_JsonWriter in the Urologicke search
 * service, and JsonContentTransformer handles the content.
 * SZZ_SCREENING_PROSTATY_UROLOGICKE_OBNOVIT identifies the service.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUrologicke_Obnovit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUrologicke_Obnovit : ServiceData<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // ZadostData is overwritten only when deserialization returns. After a failure it
            // still holds the earlier or initial empty DTO.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // Both branches record the exception in LastException and return false, so the caller
            // cannot tell an XML error from another failure by the return value alone.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_OBNOVIT;

    /// <summary>
    /// This property is get-only, so the resolver stays the same for the life of the instance.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu> RequestSerializer { get; set; } = new Common.ELP_JsonWriter<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu();
}//endclass
