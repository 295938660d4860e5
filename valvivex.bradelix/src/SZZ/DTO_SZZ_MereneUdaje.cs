/*
 * Holds five measured values (Vyska, Vaha, ObvodPasu, TlakSystolicky, TlakDiastolicky) as
 * non-nullable integers and serializes each one twice. JSON reads and writes the Int32 properties
 * directly under camel-case names. XML reads and writes only the paired string properties, under
 * lowercase element names. Each string property has no storage of its own: it formats or parses
 * the integer beside it, so both forms of a value stay in step.
 */
namespace valvivex.bradelix.SZZ
{
    using System;
    using System.ComponentModel;
    using Helpers;
    using Newtonsoft.Json;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [ Serializable ]
    [ ComVisible( false ) ]
    public class DTO_SZZ_MereneUdaje
    {
        /// <summary>
        /// XmlIgnore keeps the integer out of XML, so there the value appears once, through
        /// VyskaAsString. JsonProperty sets its JSON name.
        /// </summary>
        [ XmlIgnore ]
        [ JsonProperty( "vyska" ) ]
        public Int32 Vyska { get; set; }

        /// <summary>
        /// Hidden from property grids and IntelliSense because it exists only as the XML form of
        /// Vyska. JsonIgnore stops the value from appearing a second time in JSON.
        /// </summary>
        [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
        [ XmlElement( ElementName = "vyska" ) ]
        [ JsonIgnore ]
        public String VyskaAsString
        {
            get
            {
                return Vyska.ToString();
            }
            set
            {
                // Parsing goes through the ToInt helper with 0 as its argument, and .Value unwraps
                // the result into the non-nullable property. The other four string setters follow
                // the same pattern.
                Vyska = value.ToInt( 0 ).Value;
            }
        }


        [ XmlIgnore ]
        [ JsonProperty( "vaha" ) ]
        public Int32 Vaha { get; set; }

        [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
        [ XmlElement( ElementName = "vaha" ) ]
        [ JsonIgnore ]
        public String VahaAsString
        {
            get
            {
                return Vaha.ToString();
            }
            set
            {
                Vaha = value.ToInt( 0 ).Value;
            }
        }




        [ XmlIgnore ]
        [ JsonProperty( "obvodPasu" ) ]
        public Int32 ObvodPasu { get; set; }

        [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
        [ XmlElement( ElementName = "obvodpasu" ) ]
        [ JsonIgnore ]
        public String ObvodPasuAsString
        {
            get
            {
                return ObvodPasu.ToString();
            }
            set
            {
                ObvodPasu = value.ToInt( 0 ).Value;
            }
        }
        #region [ Serialization - Tlak ]

        [ XmlIgnore ]
        [ JsonProperty( "tlakSystolicky" ) ]
        public Int32 TlakSystolicky { get; set; }

        [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
        [ XmlElement( ElementName = "tlaksystolicky" ) ]
        [ JsonIgnore ]
        public String TlakSystolickyAsString
        {
            get
            {
                return TlakSystolicky.ToString();
            }
            set
            {
                TlakSystolicky = value.ToInt( 0 ).Value;
            }
        }


        [ XmlIgnore ]
        [ JsonProperty( "tlakDiastolicky" ) ]
        public Int32 TlakDiastolicky { get; set; }

        [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
        [ XmlElement( ElementName = "tlakdiastolicky" ) ]
        [ JsonIgnore ]
        public String TlakDiastolickyAsString
        {
            get
            {
                return TlakDiastolicky.ToString();
            }
            set
            {
                TlakDiastolicky = value.ToInt( 0 ).Value;
            }
        }

        #endregion [ Serialization - Tlak ]
    }
}
