/*
 * Change request carrying only the record identity inherited from DTO_Common_RecordIdent, read
 * from an XML root named "data".
 */
using valvivex.bradelix.DTO;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_ELP_Zmenit : DTO_Common_RecordIdent
    {

    }
}
