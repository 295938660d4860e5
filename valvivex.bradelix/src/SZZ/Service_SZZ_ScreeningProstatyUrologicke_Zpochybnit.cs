/*
 * Sets up one service request whose payload is DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu,
 * shared with the Obnovit and Zneplatnit Urologicke services. FromXml loads ZadostData from XML,
 * ELP_JsonWriter writes the request, and JsonContentTransformer handles the content.
 * SZZ_SCREENING_PROSTATY_UROLOGICKE_ZPOCHYBNIT identifies this service.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyUrologicke_Zpochybnit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyUrologicke_Zpochybnit : ServiceData<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // ZadostData changes only after DeserializeXml returns. An exception leaves the prior
            // value in place.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // Malformed XML and every other exception end the same way: the exception is kept in
            // LastException and the method returns false.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZPOCHYBNIT;

    /// <summary>
    /// This property is get-only, so the resolver is set once for the instance.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu> RequestSerializer { get; set; } = new Common.ELP_JsonWriter<DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyUrologicke_ZmenaStavu();
}//endclass
