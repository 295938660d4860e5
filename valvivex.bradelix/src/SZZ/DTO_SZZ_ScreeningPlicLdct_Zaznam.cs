/*
 * Extends DTO_SZZ_ScreeningZaznam with three DTO_Common_PolozkaCiselniku values and one text
 * field. The three items serialize directly. The text is kept in a private field, and every read
 * of it goes through the ToJsonValue helper, including the reads that XML and JSON serialization
 * perform.
 */
namespace valvivex.bradelix.SZZ
{
    using System;
    using valvivex.bradelix.Helpers;
    using valvivex.bradelix.DTO;
    using Newtonsoft.Json;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [ Serializable ]
    [ ComVisible( false ) ]
    public class DTO_SZZ_ScreeningPlicLdct_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        /// <summary>
        /// Raw text as last assigned; only DalsiDoporuceneVysetreniText reads or writes it.
        /// </summary>
        private String _dalsiText;

        [ XmlElement( ElementName = "typldctvysetreni" ) ]
        [ JsonProperty( "typLdctVysetreni", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku TypLdctVysetreni { get; set; }


        [ XmlElement( ElementName = "vysledekldct" ) ]
        [ JsonProperty( "vysledekLdct", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku VysledekLdct { get; set; }


        [ XmlElement( ElementName = "dalsidoporucenevysetreni" ) ]
        [ JsonProperty( "dalsiDoporuceneVysetreni", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku DalsiDoporuceneVysetreni { get; set; }

        [ XmlElement( ElementName = "dalsidoporucenevysetrenitext" ) ]
        [ JsonProperty( "dalsiDoporuceneVysetreniText", NullValueHandling = NullValueHandling.Ignore ) ]
        public String DalsiDoporuceneVysetreniText
        {
            get
            {
                // Reading returns the stored text converted by ToJsonValue with true, so the value
                // read back may differ from the value assigned. The setter stores its input
                // unchanged.
                return _dalsiText.ToJsonValue( true );
            }
            set
            {
                _dalsiText = value;
            }
        }

    }
}
