/*
 * Sets up the service request whose payload is DTO_SZZ_ScreeningProstatyUcast_Zmenit. FromXml
 * fills ZadostData from XML, SZZ_JsonWriter writes the request, and JsonContentTransformer handles
 * the content. SZZ_SCREENING_PROSTATY_UCAST_ZMENIT identifies the service. Before any FromXml
 * call, ZadostData is an empty DTO rather than null.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUcast_Zmenit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUcast_Zmenit : ServiceData<DTO_SZZ_ScreeningProstatyUcast_Zmenit>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // ZadostData changes only if DeserializeXml returns. On an exception, the value it
            // held before is kept.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUcast_Zmenit>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // Malformed XML and every other exception both end with the exception stored in
            // LastException and a false result. Callers must inspect LastException to know which
            // case occurred.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZMENIT;

    /// <summary>
    /// This property is get-only, so each instance uses one resolver for its whole life.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUcast_Zmenit> RequestSerializer { get; set; } = new Common.SZZ_JsonWriter<DTO_SZZ_ScreeningProstatyUcast_Zmenit>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUcast_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUcast_Zmenit();
}//endclass
