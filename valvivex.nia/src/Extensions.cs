/*
 * Adds IsNullOrEmpty as a string extension that also works on null references.
 */
using System.IO.Compression;
using System.Security.Cryptography;

namespace valvivex.nia
{
    public static class Extensions
    {

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
