/*
 * Sets up the service request whose payload is DTO_SZZ_ScreeningProstatyUcast_Zalozit. FromXml
 * turns incoming XML into ZadostData, SZZ_JsonWriter serializes the request, and
 * JsonContentTransformer handles the content. SZZ_SCREENING_PROSTATY_UCAST_ZALOZIT names the
 * service entry. ZadostData starts as an empty DTO, so it is never null before FromXml succeeds.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUcast_Zalozit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUcast_Zalozit : ServiceData<DTO_SZZ_ScreeningProstatyUcast_Zalozit>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // The assignment happens only after deserialization completes. A throw leaves the
            // previous ZadostData in place.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUcast_Zalozit>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // Whether the XML is malformed or another error occurs, the exception is kept in
            // LastException and false is returned. The two branches act the same.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZALOZIT;

    /// <summary>
    /// This property is get-only, so the resolver stays fixed for the lifetime of the instance.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUcast_Zalozit> RequestSerializer { get; set; } = new Common.SZZ_JsonWriter<DTO_SZZ_ScreeningProstatyUcast_Zalozit>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUcast_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUcast_Zalozit();
}//endclass
