/*
 * Carries metadata that Newtonsoft.Json serializes under the camelCase names in the JsonProperty
 * attributes. The setters are internal, so only this assembly assigns them. Icz and SignatureInfo
 * start non-null, so they serialize as an empty array and an object rather than null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
namespace valvivex.clickbox.DTO
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Serializable]
    public class NccMetadata
    {
        [JsonProperty(propertyName: "corporateAccountSapId")]
        public string CorporateAccountSapId { get; internal set; }

        [JsonProperty(propertyName: "tenantSapId")]
        public string TenantSapId { get; internal set; }

        [JsonProperty(propertyName: "ico")]
        public string Ico { get; internal set; }

        [JsonProperty(propertyName: "action")]
        public string Action { get; internal set; }

        [JsonProperty(propertyName: "lifeInstitutionUid")]
        public string LifeInstitutionUid { get; internal set; }

        /// <summary>
        /// Tarif is an int, so it serializes as 0 until set.
        /// </summary>
        [JsonProperty(propertyName: "tarif")]
        public int Tarif { get; internal set; }

        [JsonProperty(propertyName: "icz")]
        public List<string> Icz { get; internal set; } = new List<string>();

        [JsonProperty(propertyName: "signatureInfo")]
        public SignatureInfo SignatureInfo { get; internal set; } = new SignatureInfo();
    }
}
