/*
 * A document of a consignment, built on the shared consignment fields. Assigning _FileName, which
 * XML fills from the "soubor" element, checks that the path exists, then fills Hash, Velikost and
 * Soubor from DetectedFileInfo for that path. Those three are JSON-only, so XML input names a
 * local file and JSON output carries its hash, size and Base64 content. Linked documents enter
 * through the public field _vazanyDokument on the XML side and leave through VazanyDokument on the
 * JSON side, with an empty list reported as null.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;
using required = System.ComponentModel.DataAnnotations.RequiredAttribute;
using valvivex.lib;
using valvivex.bradelix.DTO;
using System.IO;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.DU
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Dokument : DTO_ZasilkaCommon
    {
        /// <summary>
        /// Backing field for _FileName; it stays unchanged when the assigned path does not exist.
        /// </summary>
        private DTO_FileSoubor _fileName;

        /// <summary>
        /// XmlSerializer fills this public field from repeated "vazanydokument" elements; JSON
        /// reaches it only through VazanyDokument.
        /// </summary>
        [XmlElement(ElementName = "vazanydokument")]
        [JsonIgnore]
        public List<string> _vazanyDokument;

        [XmlElement(ElementName = "jazyk")]
        [JsonProperty(PropertyName = "jazyk", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue Jazyk { get; set; }

        [XmlElement(ElementName = "typ")]
        [JsonProperty(PropertyName = "typ", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue Typ { get; set; }

        [XmlElement(ElementName = "kod")]
        [JsonProperty(PropertyName = "kod", NullValueHandling = NullValueHandling.Ignore)]
        public string Kod { get; set; }


        [XmlElement(ElementName = "duvernost")]
        [JsonProperty(PropertyName = "duvernost", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue Duvernost { get; set; }

        [XmlElement(ElementName = "soubor")]
        [JsonIgnore]
        public DTO_FileSoubor _FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                // The value itself must be non-null because its Value is read first; a null or
                // nonexistent path returns early and leaves Hash, Velikost and Soubor as they were
                // (null, 0, null if never set).
                if (!File.Exists(value.Value))
                {
                    return;
                }

                _fileName = value;

                // Hash, size and Base64 content all come from this one DetectedFileInfo for the
                // same path.
                DetectedFileInfo info = new DetectedFileInfo(value.Value);
                Hash = info.Hash;
                Velikost = info.LongSize;

                // Only the last path segment is kept as the name, e.g. "C:\data\zprava.pdf" gives
                // "zprava.pdf".
                Soubor = new DTO_Soubor()
                {
                    NazevSouboru = Path.GetFileName(value.Value),
                    SouborContent = info.ContentBase64,
                    CestaKSouboru = null
                };
            }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "hash", NullValueHandling = NullValueHandling.Ignore)]
        public string Hash { get; set; }

        /// <summary>
        /// A long with Include, so JSON always has "velikost", which is 0 until an existing file is
        /// assigned.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "velikost", NullValueHandling = NullValueHandling.Include)]
        public long Velikost { get; set; }

        /// <summary>
        ///  soubory, ktere se pouzivaji v dokumentu, napr kod v kodu ...
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "vazanyDokument", NullValueHandling = NullValueHandling.Include)]
        public List<string> VazanyDokument
        {
            get
            {
                // A list with 0 items reads as null and one with 2 items is returned as is; with
                // Include, both null and empty lists come out as "vazanyDokument": null.
                return _vazanyDokument?.Count == 0 ? null : _vazanyDokument;
            }
            set
            {
                _vazanyDokument = value;
            }
        }


        /// <summary>
        /// Include writes "soubor": null to JSON when no existing file was assigned.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "soubor", NullValueHandling = NullValueHandling.Include)]
        public DTO_Soubor Soubor { get; set; }




        [XmlElement(ElementName = "slozka")]
        [JsonProperty(PropertyName = "slozka", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Slozka Slozka { get; set; }

    }
}
