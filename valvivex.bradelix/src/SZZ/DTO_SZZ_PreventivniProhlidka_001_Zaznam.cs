/*
 * Extends DTO_SZZ_PrevenceZaznam with five optional values. The three Double? values go to JSON
 * directly and to XML only through string companions formatted with the invariant culture, so the
 * decimal separator is a period whatever the machine's settings. The two Int32? values are
 * serialized directly in both formats, and any null value is left out of JSON.
 */
namespace valvivex.bradelix.SZZ
{
    using System;
    using System.Globalization;
    using valvivex.bradelix.Helpers;
    using Newtonsoft.Json;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [ Serializable ]
    [ ComVisible( false ) ]
    public class DTO_SZZ_PreventivniProhlidka_001_Zaznam : DTO_SZZ_PrevenceZaznam
    {
        #region [ Serialization - Value ]

        /// <summary>
        /// Nullable, unlike the integer Vyska of DTO_SZZ_MereneUdaje, so an unset value can be told
        /// apart from zero.
        /// </summary>
        [ XmlIgnore ]
        [ JsonProperty( "vyska", NullValueHandling = NullValueHandling.Ignore ) ]
        public Double? Vyska { get; set; }

        /// <summary>
        /// XMl serializace/deserializace pro vlastnost <see cref="Vyska"/>.
        /// </summary>
        [ XmlElement( ElementName = "vyska" ) ]
        [ JsonIgnore ]
        public String VyskaAsString
        {
            get
            {
                // The "0.###" format keeps up to three decimals and drops trailing zeros: 175.5
                // gives "175.5", 175.0 gives "175" and 1.23456 gives "1.235". A null value yields
                // a null string, which XmlSerializer leaves out.
                return Vyska?.ToString( "0.###", CultureInfo.InvariantCulture );
            }
            set
            {
                Vyska = value.ToDouble();
            }
        }


        [ XmlIgnore ]
        [ JsonProperty( "vaha", NullValueHandling = NullValueHandling.Ignore ) ]
        public Double? Vaha { get; set; }

        /// <summary>
        /// XMl serializace/deserializace pro vlastnost <see cref="Vaha"/>.
        /// </summary>
        [ XmlElement( ElementName = "vaha" ) ]
        [ JsonIgnore ]
        public String VahaAsString
        {
            get
            {
                // Unlike Vyska, "0.0" writes exactly one decimal: 72 gives "72.0" and 72.46 gives
                // "72.5".
                return Vaha?.ToString( "0.0", CultureInfo.InvariantCulture );
            }
            set
            {
                Vaha = value.ToDouble();
            }
        }




        [ XmlIgnore ]
        [ JsonProperty( "obvodPasu", NullValueHandling = NullValueHandling.Ignore ) ]
        public Double? ObvodPasu { get; set; }

        /// <summary>
        /// XMl serializace/deserializace pro vlastnost <see cref="ObvodPasu"/>.
        /// </summary>
        [ XmlElement( ElementName = "obvodpasu" ) ]
        [ JsonIgnore ]
        public String ObvodPasuAsString
        {
            get
            {
                return ObvodPasu?.ToString( "0.###", CultureInfo.InvariantCulture );
            }
            set
            {
                ObvodPasu = value.ToDouble();
            }
        }


        /// <summary>
        /// These two integers have no string companion; XmlSerializer writes the nullable value
        /// itself under this element name.
        /// </summary>
        [ XmlElement( ElementName = "tlaksystolicky" ) ]
        [ JsonProperty( "tlakSystolicky", NullValueHandling = NullValueHandling.Ignore ) ]
        public Int32? TlakSystolicky { get; set; }




        [ XmlElement( ElementName = "tlakdiastolicky" ) ]
        [ JsonProperty( "tlakDiastolicky", NullValueHandling = NullValueHandling.Ignore ) ]
        public Int32? TlakDiastolicky { get; set; }
        #endregion [ Serialization - Value ]
    }
}
