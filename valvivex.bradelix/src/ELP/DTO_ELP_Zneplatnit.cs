/*
 * Invalidate request whose XML elements idposudku and verzeposudku are aliases for the inherited
 * Id and Verze. Both aliases are JSON-ignored, so JSON sees only the base members.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ELP
{    
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_ELP_Zneplatnit : DTO_Common_RecordIdent
    {
        /// <summary>
        /// Writes go straight to Id, and reads return Id through ToJsonValue(true). VerzePosudku
        /// does the same for Verze.
        /// </summary>
        [XmlElement(ElementName = "idposudku")]
        [Newtonsoft.Json.JsonIgnore]
        public string IdPosudku { get { return Id.ToJsonValue(true); } set { Id = value; } }
        [XmlElement(ElementName = "verzeposudku")]
        [Newtonsoft.Json.JsonIgnore]
        public string VerzePosudku { get { return Verze.ToJsonValue(true); } set { Verze = value; } }        
    }
}
