using System;
using System.Runtime.InteropServices;
using System.Text;

namespace valvivex.Tools
{
    /// <summary>
    /// Třída pro převod base 64 pomocí knihovny .NET
    /// </summary>
    [ComVisible(false)]
    public static class Base64
    {
        /// <summary>
        /// Metoda převádí řetězec na base64
        /// </summary>
        /// <param name="plainText">Řetězec k převodu</param>
        /// <returns>Vstupní řetězec jako base64</returns>
        public static string Encode(string plainText)
        {
            // Text is encoded as UTF-8 before conversion, so "ab" gives "YWI=" and a non-ASCII
            // character such as "é" takes two bytes. A null argument throws.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }
        /// <summary>
        /// Převod z base64 na původní řetězec
        /// </summary>
        /// <param name="base64EncodedData">Řetězec obsahující base64</param>
        /// <returns>Base64 převedný na řetězec</returns>
        public static string Decode(string base64EncodedData)
        {
            // Input that is not valid base64 throws a FormatException here. The decoded bytes are
            // read back as UTF-8, matching Encode.
            byte[] base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }
    }
}
