/*
 * Part of the partial DTO_KRO_Opravneni_Overit that adds Kod, bound to XML element kod and path
 * name kod, excluded from JSON, and tagged with a Write-scope Ignore condition on Parameters.
 */
using System.Xml.Serialization;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;
using System.Xml.Schema;

namespace valvivex.bradelix.KRO
{
    public partial class DTO_KRO_Opravneni_Overit : DTO_Common_HeaderItems
    {
        [Common.PropertyCondition("Parameters", DataContractProcessMode.Ignore, DataContractProcessModeScope.Write)]
        [XmlElement("kod")]
        [JsonIgnore]
        [Common.PathProperty(PathName = "kod")]
        public string Kod { get; set; }
    }
}
