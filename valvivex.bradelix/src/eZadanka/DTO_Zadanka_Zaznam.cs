/*
 * Base holding the id and record version shared by DTO_Zadanka_Stornovat, DTO_Zadanka_VratDoObehu
 * and DTO_Zadanka_Vyrid. Both members are JsonIgnore and tagged with PathProperty or
 * HeaderProperty instead, so they never enter the JSON body.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.eZadanka
{
    [ComVisible(false)]
    [Serializable]
    public class DTO_Zadanka_Zaznam
    {
        private string _id;
        [XmlElement(ElementName = "id")]
        [JsonIgnore]
        [PathProperty(PathName = "id")]
        public string Id
        {
            get { return _id.ToJsonValue(convertToString: true); }
            set { _id = value; }
        }

        private string _verzeZaznamu;
        /// <summary>
        /// Tagged for the If-Match header with quotation marks, while XML still carries the plain
        /// value as verzezaznamu.
        /// </summary>
        [XmlElement(ElementName = "verzezaznamu")]
        [JsonIgnore]
        [HeaderProperty(HeaderKey = "If-Match", UseQuotationMarks = true)]
        public string VerzeZaznamu
        {
            get { return _verzeZaznamu.ToJsonValue(convertToString: true); }
            set { _verzeZaznamu = value; }
        }
    }
}
