/*
 * Describes one request as a request context: a GUID id, a timestamp and a purpose text,
 * serialized to JSON. The date is DateTime.Now at each read, so the JSON carries the moment of
 * serialization, not of construction.
 */
namespace valvivex.bradelix.DTO
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using Newtonsoft.Json;
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;


    [Serializable]
    [ComVisible(false)]
    internal class DTO_Common_ZadostInfo : IRequestContext
    {
        /// <summary>
        /// Starts with a fresh GUID, so each instance has its own id unless another is assigned.
        /// </summary>
        private Guid? _zadostId = Guid.NewGuid();
        /// <summary>
        /// Text form of ZadostId, marked with IdProperty like it, and kept out of both XML and
        /// JSON.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        [IdProperty]
        public string Id => ZadostId.ToString();

        /// <summary>
        /// Unikátní identifikátor činnosti v rámci NCIS (finálně, v rámci celého systému NIS/NCIS).
        /// </summary>
        [JsonProperty(PropertyName = "zadostId")]
        [IdProperty]
        public Guid ZadostId
        {
            get
            {
                // Generates and stores a GUID if none is held, so later reads keep returning that
                // same value.
                if (!this._zadostId.HasValue)
                {
                    this._zadostId = Guid.NewGuid();
                }

                return this._zadostId.Value;
            }

            set
            {
                this._zadostId = value;
            }
        }

        /// <summary>
        /// Datum a čas podání žádosti.
        /// </summary>
        [JsonProperty(PropertyName = "datum")]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime DatumZadosti => DateTime.Now;

        /// <summary>
        /// Pole pro účel požadavku.
        /// </summary>
        [JsonProperty(PropertyName = "ucel")]
        public string Ucel { get; set; } = "Vyhledání pacienta pro založení/aktualizaci pacietských dat.";

        public DTO_Common_ZadostInfo()
            : base()
        {
        }

        /// <param name="ucel"></param>
        public DTO_Common_ZadostInfo(string ucel)
            : this()
        {
            // Replaces the default purpose text; a null argument is stored as null.
            this.Ucel = ucel;
        }
    }
}
