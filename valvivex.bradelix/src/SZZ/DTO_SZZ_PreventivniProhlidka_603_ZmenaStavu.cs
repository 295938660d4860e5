/*
 * Carries only the members of DTO_SZZ_Ident, serialized with the XML root element "data".
 */
namespace valvivex.bradelix.SZZ
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [ Serializable ]
    [ XmlRoot( ElementName = "data" ) ]
    [ ComVisible( false ) ]
    public class DTO_SZZ_PreventivniProhlidka_603_ZmenaStavu : DTO_SZZ_Ident
    {

    }
}
