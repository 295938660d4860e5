/*
 * Supplies the request metadata of IZadostInfo. This consists of a Guid created with each
 * instance, the same Guid as the string Id, the request time and a purpose text. The purpose text
 * has a default and can be replaced through the second constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using valvivex.bradelix.interfaces;
using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    [Serializable]
    class DTO_ZadostInfo : IZadostInfo
    {
        [XmlIgnore]
        [JsonIgnore]
        [Common.IdProperty]
        public string Id { get => ZadostId.ToString(); }

        [JsonProperty(PropertyName = "zadostId")]
        [Common.IdProperty]
        public Guid ZadostId
        {
            get { if (_zadostId == null) _zadostId = Guid.NewGuid(); return (Guid)_zadostId; }
            set => _zadostId = value;
        }

        /// <summary>
        /// Read-only and evaluated on each access, so the JSON date is the local time when the
        /// object is serialized, not when it was created.
        /// </summary>
        [JsonProperty(PropertyName = "datum")]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime DatumZadosti { get => DateTime.Now; }

        private Guid? _zadostId = Guid.NewGuid();

        [JsonProperty(PropertyName = "ucel")]
        public string Ucel { get; set; } = "Vyhledání pacienta pro založení/aktualizaci pacietských dat.";

        public DTO_ZadostInfo() : base() { }

        public DTO_ZadostInfo(string ucel) : this() => Ucel = ucel;
        
    }
}
