/*
 * Document record built on DTO_Common_Zasilka that adds catalog items, a code, linked document IDs
 * and a file. The file arrives through the XML element "soubor" and is kept only when File.Exists
 * finds its path; keeping it resets the per-instance fileProcessor. Each read of Mime, Hash,
 * Velikost or Soubor runs fileProcessor.Process with this document and the current file before
 * returning its own backing field. A file must therefore be set before those values are read if
 * they are to reflect it.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Classa Common Dokument
    /// </summary>
    [Serializable]
    public class DTO_Common_Dokument : DTO_Common_Zasilka
    {
        /// <summary>
        /// Jazyk dokumentu
        /// </summary>
        [XmlElement(ElementName = "jazyk")]
        [JsonProperty(PropertyName = "jazyk", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Jazyk { get; set; }
        /// <summary>
        /// typ
        /// </summary>
        [XmlElement(ElementName = "typ")]
        [JsonProperty(PropertyName = "typ", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Typ { get; set; }

        /// <summary>
        /// Read back through ToJsonValue(true), as are the other string values here.
        /// </summary>
        private string _kod;
        /// <summary>
        /// kod
        /// </summary>
        [XmlElement(ElementName = "kod")]
        [JsonProperty(PropertyName = "kod", NullValueHandling = NullValueHandling.Ignore)]
        public string Kod { get => _kod.ToJsonValue(true); set => _kod = value; }
        /// <summary>
        /// duvernost
        /// </summary>
        [XmlElement(ElementName = "duvernost")]
        [JsonProperty(PropertyName = "duvernost", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Duvernost { get; set; }

        private DTO_Common_DokumentSoubor _fileSoubor;

        /// <summary>
        /// soubor
        /// </summary>
        [JsonIgnore]
        [XmlElement(ElementName = "soubor")]
        public DTO_Common_DokumentSoubor _FileName
        {
            get => _fileSoubor;
            set
            {
                // File.Exists returns false for a null or empty path and for a missing file. A
                // null value, a null Value or an absent file is therefore ignored without error,
                // and the earlier file stays in place.
                if (!File.Exists(value?.Value))
                {
                    return;
                }

                _fileSoubor = value;
                // Runs only after a new file has been stored, so the next Process call from a
                // getter starts from a reset status.
                fileProcessor.ResetProcessStatus();
            }
        }

        /// <summary>
        /// Řízení
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        internal IDokumentProcessingContext ProcessingContext { get; set; }

        /// <summary>
        /// Created by its initializer, so it exists before any setter runs, including while
        /// XmlSerializer fills a new instance through _FileName.
        /// </summary>
        private DokumentFileProcessor fileProcessor = new DokumentFileProcessor();

        private DTO_Common_PolozkaCiselniku _mime;
        private string _hash;
        private long _velikost;

        /// <summary>
        /// Stores the file object directly, without the Process call that the Soubor getter makes.
        /// </summary>
        internal void SetSoubor(DTO_Common_Soubor soubor)
        {
            _soubor = soubor;
        }

        /// <summary>
        /// mime type soubor text/plain nebo application/pdf
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "mime", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Mime
        {
            get
            {
                // _fileSoubor is null here whenever no existing file has been accepted.
                fileProcessor.Process(this, _fileSoubor);
                return _mime;
            }
            set => _mime = value;
        }

        /// <summary>
        /// hash soubor - přepočítaný na straně klienta
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "hash", NullValueHandling = NullValueHandling.Ignore)]
        public string Hash
        {
            get
            {
                fileProcessor.Process(this, _fileSoubor);
                return _hash.ToJsonValue(true);
            }
            set => _hash = value;
        }
        /// <summary>
        /// velikost soubor v bytech
        /// </summary>
        [XmlIgnore]
        [JsonProperty("velikost")]
        public long Velikost
        {
            get
            {
                // Velikost is a long, so JSON always writes it, as 0 when it was never set.
                fileProcessor.Process(this, _fileSoubor);
                return _velikost;
            }
            set => _velikost = value;
        }

        /// <summary>
        /// VazanyDokument
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlElement(ElementName = "vazanydokument")]
        [JsonIgnore]
        public List<string> _vazanyDokument;

        /// <summary>
        /// VazanyDokument
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "vazanyDokument", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> VazanyDokumentList { get => _vazanyDokument; set => _vazanyDokument = value; }

        /// <summary>
        /// Serialize _vazanyDokument
        /// </summary>
        public bool ShouldSerializeVazanyDokumentList()
        {
            // True only when the list has at least one non-null, non-empty entry. For a null list
            // or one like ["", null], Json.NET leaves out "vazanyDokument"; ["", "A"] is written
            // in full.
            return _vazanyDokument?.Exists(s => !string.IsNullOrEmpty(s)) ?? false;
        }

        /// <summary>
        /// Unlike the other JSON properties here, "soubor" is written even when this is null, as a
        /// JSON null.
        /// </summary>
        private DTO_Common_Soubor _soubor;
        /// <summary>
        /// Soubor
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "soubor", NullValueHandling = NullValueHandling.Include)]
        public DTO_Common_Soubor Soubor
        {
            get
            {
                fileProcessor.Process(this, _fileSoubor);
                return _soubor;
            }
            set => _soubor = value;
        }

        /// <summary>
        /// Slozka
        /// </summary>
        [XmlElement(ElementName = "slozka")]
        [JsonProperty(PropertyName = "slozka", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_DokumentSlozka Slozka { get; set; }
        /// <summary>
        /// Format
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "format", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Format { get; set; }
    }
}
