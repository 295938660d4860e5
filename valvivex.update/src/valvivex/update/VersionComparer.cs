using System;

namespace valvivex.update
{
    /// <summary>
    /// Compares dotted versions such as 2014.03.13.0917.0005 part by part as numbers.
    /// </summary>
    public class VersionComparer
    {
        /// <summary>
        /// Less than 0 when v1 is older than v2, 0 when equal, more than 0 when newer. A missing
        /// version is older than any other; missing parts count as 0.
        /// </summary>
        public static int compareVersion(string v1, string v2)
        {
            if (string.IsNullOrEmpty(v1) || string.IsNullOrEmpty(v2))
                return (string.IsNullOrEmpty(v1) ? 0 : 1) - (string.IsNullOrEmpty(v2) ? 0 : 1);

            string[] parts1 = v1.Trim().Split('.');
            string[] parts2 = v2.Trim().Split('.');
            for (int i = 0; i < Math.Max(parts1.Length, parts2.Length); i++)
            {
                long p1 = i < parts1.Length ? long.Parse(parts1[i]) : 0;
                long p2 = i < parts2.Length ? long.Parse(parts2[i]) : 0;
                if (p1 != p2)
                    return p1.CompareTo(p2);
            }
            return 0;
        }
    }
}
