/*
 * Sets up one service request whose payload is DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu, the same
 * payload type that the Zneplatnit and Zpochybnit services in this folder use. FromXml fills
 * ZadostData from XML. SZZ_JsonWriter writes the request and JsonContentTransformer handles the
 * content. SZZ_SCREENING_PROSTATY_UCAST_OBNOVIT ties this class to its service entry.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUcast_Obnovit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUcast_Obnovit : ServiceData<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // ZadostData is replaced only if deserialization returns. If it throws, the earlier
            // value stays, which at first is the empty DTO from the property initializer.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // XML parse errors and all other exceptions end the same way: the exception goes into
            // LastException and the method returns false. Callers must check the type of
            // LastException to tell them apart.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_OBNOVIT;

    /// <summary>
    /// This property is get-only, so each instance keeps the resolver it was built with.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu> RequestSerializer { get; set; } = new Common.SZZ_JsonWriter<DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUcast_ZmenaStavu();
}//endclass
