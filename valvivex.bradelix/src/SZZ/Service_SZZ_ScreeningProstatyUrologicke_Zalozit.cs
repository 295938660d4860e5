/*
 * Sets up the service request whose payload is DTO_SZZ_ScreeningProstatyUrologicke_Zalozit.
 * FromXml fills ZadostData from XML, ELP_JsonWriter serializes the request, and
 * JsonContentTransformer handles the content. SZZ_SCREENING_PROSTATY_UROLOGICKE_ZALOZIT ties this
 * class to its service. ZadostData is an empty DTO until FromXml succeeds, never null at the
 * start.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUrologicke_Zalozit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUrologicke_Zalozit : ServiceData<DTO_SZZ_ScreeningProstatyUrologicke_Zalozit>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // The assignment runs only after deserialization succeeds. A thrown exception keeps
            // the earlier ZadostData.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUrologicke_Zalozit>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // Whether XML parsing fails or another exception occurs, the exception is saved in
            // LastException and false is returned. Both branches behave alike.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZALOZIT;

    /// <summary>
    /// This property is get-only, so each instance keeps a single resolver.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUrologicke_Zalozit> RequestSerializer { get; set; } = new Common.ELP_JsonWriter<DTO_SZZ_ScreeningProstatyUrologicke_Zalozit>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUrologicke_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUrologicke_Zalozit();
}//endclass
