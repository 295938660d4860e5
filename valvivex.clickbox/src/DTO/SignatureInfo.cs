/*
 * Holds signature details that Newtonsoft.Json serializes inside NccMetadata. Subject starts as an
 * empty SignatureInfoSubject. Fingerprint is typed object, so whatever value is assigned is
 * serialized in its own shape.
 */
using Newtonsoft.Json;
using System;

namespace valvivex.clickbox.DTO
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SignatureInfo
    {
        [JsonProperty(propertyName: "serial")]
        public string Serial { get; internal set; }
        [JsonProperty(propertyName: "subject")]
        public SignatureInfoSubject Subject { get; internal set; } = new SignatureInfoSubject();
        [JsonProperty(propertyName: "issuer")]
        public string Issuer { get; internal set; }
        [JsonProperty(propertyName: "validTo")]
        public string ValidTo { get; internal set; }
        [JsonProperty(propertyName: "fingerprint")]
        public Object Fingerprint { get; internal set; }
    }
}
