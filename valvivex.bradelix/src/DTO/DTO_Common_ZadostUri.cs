using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Žádost o ÚRI
    /// </summary>
    [Serializable]
    internal class DTO_Common_ZadostUri : Interfaces.IRequestContext
    {
        /// <summary>
        /// ID žádosti
        /// </summary>
        [Common.IdProperty]
        [XmlIgnore]
        [JsonIgnore]
        public string Id { get; set; }

        /// <summary>
        /// Účel žádosti o vydání ÚRI
        /// </summary>
        public string Ucel { get; set; }
    }
}
