using System;
using System.Runtime.InteropServices;

namespace valvivex.clickbox.Tools
{
    /// <summary>The helpers that the library's files call as Helper.* beside those of Extended.cs.</summary>
    public static partial class Helper
    {
        public static bool IsNotNullOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        public static string Format(string format, params object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }

        public static bool Contains(this string value, string part, StringComparison comparison)
        {
            return value != null && part != null && value.IndexOf(part, comparison) >= 0;
        }
    }
}
