/*
 * Holds the subject part of SignatureInfo for JSON serialization. OU has no initializer, so it is
 * null, and serializes as null, until assigned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace valvivex.clickbox.DTO
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SignatureInfoSubject
    {
        [JsonProperty(propertyName: "cn")]
        public string CN { get; internal set; }
        [JsonProperty(propertyName: "ou")]
        public List<string> OU { get; internal set; }
        [JsonProperty(propertyName: "o")]
        public string O { get; internal set; }
    }
}
