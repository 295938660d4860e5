/*
 * Sets up one service request whose payload is DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu, the
 * status-change type shared with the Obnovit and Zneplatnit services here. FromXml fills
 * ZadostData from XML, SZZ_JsonWriter writes the request, and JsonContentTransformer handles the
 * content. SZZ_SCREENING_PROSTATY_UCAST_ZPOCHYBNIT marks which service this is.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUcast_Zpochybnit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUcast_Zpochybnit : ServiceData<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // Because the assignment follows the call, a throwing DeserializeXml leaves the
            // previous ZadostData untouched.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // XML parse errors and other exceptions are handled the same way: the exception is
            // kept in LastException and the method reports failure with false instead of
            // rethrowing.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZPOCHYBNIT;

    /// <summary>
    /// This property is get-only, so the resolver is fixed for each instance.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu> RequestSerializer { get; set; } = new Common.SZZ_JsonWriter<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu();
}//endclass
