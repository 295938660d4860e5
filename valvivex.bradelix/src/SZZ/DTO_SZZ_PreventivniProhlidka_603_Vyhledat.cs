/*
 * Adds nothing to DTO_SZZ_Vyhledat except the XmlRoot attribute, which names the serialized root
 * element "data".
 */
namespace valvivex.bradelix.SZZ
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [ Serializable ]
    [ XmlRoot( ElementName = "data" ) ]
    [ ComVisible( false ) ]
    public class DTO_SZZ_PreventivniProhlidka_603_Vyhledat : DTO_SZZ_Vyhledat
    {
        

    }
}
