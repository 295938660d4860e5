/*
 * A minimal IZadostInfo that carries only a caller-set Id, hidden from both serializers, and a
 * purpose text; no identifier is generated.
 */
using System;
using valvivex.bradelix.interfaces;
using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    [Serializable]
    class DTO_ZadostUri : IZadostInfo
    {
        [XmlIgnore]
        [JsonIgnore]
        [Common.IdProperty]
        public string Id { get; set; }

        public string Ucel { get; set; }
    }
}
