/*
 * Extends DTO_SZZ_PrevenceZaznam with the same optional values as the 001 record, minus ObvodPasu.
 * Vyska and Vaha go to JSON directly and to XML only through invariant-culture string companions.
 * The two Int32? values are serialized directly in both formats, and nulls are left out of JSON.
 */
namespace valvivex.bradelix.SZZ
{
    using System;
    using System.Globalization;
    using Helpers;
    using Newtonsoft.Json;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [ Serializable ]
    [ ComVisible( false ) ]
    public class DTO_SZZ_PreventivniProhlidka_002_Zaznam : DTO_SZZ_PrevenceZaznam
    {
        #region [ Serialization - Value ]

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
                // Keeps up to three decimals and drops trailing zeros, so 180.20 becomes "180.2".
                // A null Vyska gives a null string, which is omitted from XML.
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
                // Always one decimal, with rounding, so 80.04 becomes "80.0".
                return Vaha?.ToString( "0.0", CultureInfo.InvariantCulture );
            }
            set
            {
                Vaha = value.ToDouble();
            }
        }




        /// <summary>
        /// Serialized directly in XML, without a string companion.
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
