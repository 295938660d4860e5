/*
 * Sets up one service request whose payload is DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu, the
 * status-change type shared with the Obnovit and Zpochybnit services here. FromXml loads
 * ZadostData from XML, SZZ_JsonWriter serializes it, and JsonContentTransformer handles the
 * content. SZZ_SCREENING_PROSTATY_UCAST_ZNEPLATNIT identifies the service.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUcast_Zneplatnit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUcast_Zneplatnit : ServiceData<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // The new DTO replaces ZadostData only after a successful deserialization. On failure,
            // the prior or initial empty DTO remains.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // Both catch branches store the exception in LastException and return false. An XML
            // error and any other error therefore differ only in the type of the stored exception.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZNEPLATNIT;

    /// <summary>
    /// This property is get-only, so the resolver cannot be changed after the object is built.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu> RequestSerializer { get; set; } = new Common.SZZ_JsonWriter<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu();
}//endclass
