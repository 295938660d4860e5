/*
 * Reuses every field of DTO_SZZ_OckovaniHpv_Zaznam unchanged and only names the XML root element
 * "data".
 */
namespace valvivex.bradelix.SZZ
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [ Serializable ]
    [ XmlRoot( ElementName = "data" ) ]
    [ ComVisible( false ) ]
    public class DTO_SZZ_OckovaniHpv_Zmenit : DTO_SZZ_OckovaniHpv_Zaznam
    {
        

    }
}
