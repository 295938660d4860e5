/*
 * Holds the six string inputs of a KRO authorization check and maps each one to a lowercase XML
 * element under a "data" root. Each field is stored as given and read back through ToJsonValue
 * with emptyAsNull: true, so the getter, not the setter, shapes what serializers and readers see.
 * Every property is kept out of Newtonsoft JSON by JsonIgnore and carries a QueryProperty
 * attribute with IsRequired = true. Its value therefore leaves the object through XML
 * serialization or through code that reads that attribute.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.KRP;
using Newtonsoft.Json;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.lib;

namespace valvivex.bradelix.KRO
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public partial class DTO_KRO_Opravneni_Overit
    {
        /// <summary>
        /// Backing field for IdSluzbyEZ; it starts null and the setter stores any value unchanged,
        /// including an empty string.
        /// </summary>
        private string _idSluzbyEZ = null;
        [XmlElement(ElementName = "idsluzbyez")]
        [JsonIgnore]
        [QueryProperty(QueryName = "IdSluzbyEZ", 
                        ChangeKeyToValue = false,
                        IsRequired = true)]
        public string IdSluzbyEZ
        {
            get
            {
                // The conversion happens on read, so XmlSerializer, which reads through this
                // getter, writes the converted value rather than the stored one.
                return this._idSluzbyEZ.ToJsonValue(emptyAsNull: true);
            }
            set
            {
                _idSluzbyEZ = value;
            }
        }
        private string _idTypuDokumentace = null;
        [XmlElement(ElementName = "idtypudokumentace")]
        [JsonIgnore]
        [QueryProperty(QueryName = "IdTypuDokumentace", 
                        ChangeKeyToValue = false, 
                        IsRequired = true)]
        public string IdTypuDokumentace
        {
            get
            {
                return this._idTypuDokumentace.ToJsonValue(emptyAsNull: true);
            }
            set
            {
                _idTypuDokumentace = value;
            }
        }
        /// <summary>
        /// The authorizing person is described by a role plus a value, as is the authorized person
        /// further down, and both halves of each pair are marked required.
        /// </summary>
        private string _opravnujiciOsobaRole = null;

        [XmlElement(ElementName = "opravnujiciosobarole")]
        [JsonIgnore]
        [QueryProperty(QueryName = "OpravnujiciOsobaRole",
                        ChangeKeyToValue = false,
                        IsRequired = true)]
        public string OpravnujiciOsobaRole
        {
            get
            {
                return this._opravnujiciOsobaRole.ToJsonValue(emptyAsNull: true);
            }
            set
            {
                _opravnujiciOsobaRole = value;
            }
        }
        private string _opravnujiciOsobaHodnota = null;

        [XmlElement(ElementName = "opravnujiciosobahodnota")]
        [JsonIgnore]
        [QueryProperty(QueryName = "OpravnujiciOsobaHodnota",
                        ChangeKeyToValue = false,
                        IsRequired = true)]
        public string OpravnujiciOsobaHodnota
        {
            get
            {
                return this._opravnujiciOsobaHodnota.ToJsonValue(emptyAsNull: true);
            }
            set
            {
                _opravnujiciOsobaHodnota = value;
            }
        }
        private string _opravnenaOsobaRole = null;
        [XmlElement(ElementName = "opravnenaosobarole")]
        [JsonIgnore]
        [QueryProperty(QueryName = "OpravnenaOsobaRole", 
                        ChangeKeyToValue = false,
                        IsRequired = true)]
        public string OpravnenaOsobaRole
        {
            get
            {
                return this._opravnenaOsobaRole.ToJsonValue(emptyAsNull: true);
            }
            set
            {
                _opravnenaOsobaRole = value;
            }
        }
        private string _opravnenaOsobaHodnota = null;

        [XmlElement(ElementName = "opravnenaosobahodnota")]
        [JsonIgnore]
        [QueryProperty(QueryName = "OpravnenaOsobaHodnota", 
                        ChangeKeyToValue = false,
                        IsRequired = true)]
        public string OpravnenaOsobaHodnota
        {
            get
            {
                return this._opravnenaOsobaHodnota.ToJsonValue(emptyAsNull: true);
            }
            set
            {
                _opravnenaOsobaHodnota = value;
            }
        }
    }
}
