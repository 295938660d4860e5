/*
 * Creates and checks traceparent header values in the W3C Trace Context form
 * version-traceid-parentid-flags. Generate fills the two ids from a cryptographic random source
 * and uses fixed version and flag fields. IsValid checks the layout with a regular expression and
 * rejects ids made only of zeros.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace valvivex.bradelix.ServerClient
{
    [System.Runtime.InteropServices.ComVisible(false)]
    static class TraceParentGenerator // https://w3c.github.io/trace-context/#traceparent-header
    {
        private const string c_version = "00"; // 1 byte (8 bit)
        private const string c_traceFlags = "01"; // 1 byte (7-bit format/versioning field + 1 bit flag)
        public static string Generate()
        {
            string traceId = NewHex(16); // 16 byte (128 bit)
            string parentId = NewHex(8); // 8 byte (64 bit)
            // The result has the form 00-<32 hex digits>-<16 hex digits>-01, 55 characters in all.
            return $"{c_version}-{traceId}-{parentId}-{c_traceFlags}";
        }
        public static bool IsValid(string traceparent)
        {
            if (string.IsNullOrEmpty(traceparent))
            {
                return false;
            }
            // Only lowercase hex matches, so an uppercase value is rejected.
            if (!traceparentFormat.IsMatch(traceparent))
            {
                return false;
            }

            string[] parts = traceparent.Split('-');
            return !IsAllZero(parts[1]) && !IsAllZero(parts[2]);
        }

        private static string NewHex(int byteCount)
        {
            var bytes = new byte[byteCount];
            using (RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider())
            {
                rngCsp.GetBytes(bytes);
            }

            if (IsAllZero(bytes))
            {
                // Setting one byte keeps the id from being all zeros, which IsValid would reject.
                bytes[0] = 1;
            }
            // BitConverter gives pairs such as 0A-1B; removing the dashes and lowercasing gives
            // 0a1b, two digits per byte.
            return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLowerInvariant();
        }
        private static bool IsAllZero(byte[] bytes)
        {
            foreach (var b in bytes)
            {
                if (b != 0x00)
                {
                    return false;
                }
            }
            return true;
        }
        private static bool IsAllZero(string hex)
        {
            foreach (var c in hex)
            {
                if (c != '0')
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The pattern is anchored at both ends, so any extra text or whitespace fails the match.
        /// </summary>
        static Regex traceparentFormat { get; } = new Regex("^[0-9a-f]{2}-[0-9a-f]{32}-[0-9a-f]{16}-[0-9a-f]{2}$", RegexOptions.Compiled);
    }
}
