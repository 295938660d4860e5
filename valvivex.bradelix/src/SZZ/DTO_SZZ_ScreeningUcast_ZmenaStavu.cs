/*
 * The body of a participation state change: a reason and a KRZP ID on top of the id and version
 * from DTO_SZZ_ScreeningUcast_Ident. Each is stored raw and returned through ToJsonValue with
 * forced quotes.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    public abstract class DTO_SZZ_ScreeningUcast_ZmenaStavu : DTO_SZZ_ScreeningUcast_Ident
    {
        private string _duvod;
        private string _krzpId;

        [XmlElement(ElementName = "duvod")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "duvod")]
        public string Duvod
        {
            // JSON omits the reason only when the converted value is null.
            get { return _duvod.ToJsonValue(forceQuotes: true); }
            set { _duvod = value; }
        }

        // KRZP ID
        [XmlElement(ElementName = "krzpid")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "krzpId")]
        public string KrzpId
        {
            get { return _krzpId.ToJsonValue(forceQuotes: true); }
            // This repeats the KRZP ID from DTO_SZZ_ScreeningUcast_Zaznam, because state changes
            // do not inherit from that record.
            set { _krzpId = value; }
        }
    }
}
