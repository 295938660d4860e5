/*
 * Sets up one service request whose payload is DTO_SZZ_ScreeningProstatyVstupniPsa_ZmenaStavu.
 * FromXml fills ZadostData from XML. ELP_JsonWriter serializes the request, unlike the
 * SZZ_JsonWriter in the VstupniPsa search service, and JsonContentTransformer handles the content.
 * SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_OBNOVIT identifies the service.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.SZZ;

/// <summary>
/// SZZ_ScreeningProstatyVstupniPsa_Obnovit
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class Service_SZZ_ScreeningProstatyVstupniPsa_Obnovit : ServiceData<DTO_SZZ_ScreeningProstatyVstupniPsa_ZmenaStavu>, IServiceExecutor, IServiceContract
{
    /// <inheritdoc />
    public override bool FromXml(string xml)
    {
        try
        {
            // If deserialization throws, this assignment never happens, so ZadostData keeps its
            // earlier or initial empty DTO.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyVstupniPsa_ZmenaStavu>(xml);
        }
        catch (System.Xml.XmlException exception)
        {
            // XML parse errors and all other exceptions are both stored in LastException with a
            // false result. Only the type of the stored exception differs between the two
            // branches.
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
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_OBNOVIT;

    /// <summary>
    /// This property is get-only, so each instance keeps the resolver it was constructed with.
    /// </summary>
    public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

    /// <inheritdoc />
    protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyVstupniPsa_ZmenaStavu> RequestSerializer { get; set; } = new Common.ELP_JsonWriter<DTO_SZZ_ScreeningProstatyVstupniPsa_ZmenaStavu>();
    /// <inheritdoc />
    protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();

    /// <inheritdoc />
    public override DTO_SZZ_ScreeningProstatyVstupniPsa_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyVstupniPsa_ZmenaStavu();
}//endclass
