/*
 * Base body for the state-change requests. It adds only an XML element named version, which reads
 * and writes the inherited Verze. JSON ignores this alias.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
    public class DTO_SZZ_ZZ_ZmenaStavu : DTO_SZZ_RecordWithContext
    {
        [XmlElement(ElementName = "version")]
        [JsonIgnore]
        public string Version
        {
            get
            {
                return Verze.ToJsonValue();
            }
            set
            {
                Verze = value;
            }
        }
    }
}
