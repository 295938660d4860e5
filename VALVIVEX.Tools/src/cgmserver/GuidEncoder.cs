/*
 * Converts a Guid to and from 22-character Base64 text that uses '-' and '_' instead of '+' and
 * '/'.
 */
using System;

namespace VALVIVEX.Tools.cgmserver
{
    class GuidEncoder
    {
        public static Guid Decode(string encoded)
        {
            encoded = encoded.Replace("_", "/");
            encoded = encoded.Replace("-", "+");
            byte[] buffer = Convert.FromBase64String(encoded + "==");
            return new Guid(buffer);
        }

        public static string Encode(String guidText)
        {
            return Encode(new Guid(guidText));
        }

        public static string Encode(Guid guid)
        {
            string encoded = Convert.ToBase64String(guid.ToByteArray());
            encoded = encoded.Replace("/", "_");
            encoded = encoded.Replace("+", "-");
            // 16 bytes give 24 Base64 characters ending in ==, so 22 keep all data; Decode appends
            // the padding again.
            return encoded.Substring(0, 22);
        }
    }
}
