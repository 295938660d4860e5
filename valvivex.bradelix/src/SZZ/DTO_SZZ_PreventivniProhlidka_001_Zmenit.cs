/*
 * Same fields as DTO_SZZ_PreventivniProhlidka_001_Zaznam, with "data" as the XML root element name
 * when serialized.
 */
namespace valvivex.bradelix.SZZ
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [ Serializable ]
    [ XmlRoot( ElementName = "data" ) ]
    [ ComVisible( false ) ]
    public class DTO_SZZ_PreventivniProhlidka_001_Zmenit : DTO_SZZ_PreventivniProhlidka_001_Zaznam
    {
        


    }
}
