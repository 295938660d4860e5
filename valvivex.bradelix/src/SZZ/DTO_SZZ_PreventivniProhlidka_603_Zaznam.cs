/*
 * Extends DTO_SZZ_PrevenceZaznam with only two optional values, Vyska and Vaha, and has no
 * pressure or ObvodPasu fields. Each is written to JSON as a number and left out when null. In XML
 * each goes through a string companion formatted with the invariant culture.
 */
namespace valvivex.bradelix.SZZ
{
    using System;
    using System.Globalization;
    using Newtonsoft.Json;
    using valvivex.bradelix.Helpers;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [ Serializable ]
    [ ComVisible( false ) ]
    public class DTO_SZZ_PreventivniProhlidka_603_Zaznam : DTO_SZZ_PrevenceZaznam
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
                // The invariant culture keeps the period as separator, and "0.###" allows up to
                // three decimals, so 165.125 stays "165.125".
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
                // Writes one decimal even for whole numbers, so 64 becomes "64.0" and 64.31
                // becomes "64.3".
                return Vaha?.ToString( "0.0", CultureInfo.InvariantCulture );
            }
            set
            {
                Vaha = value.ToDouble();
            }
        }
        #endregion [ Serialization - Value ]
    }
}
