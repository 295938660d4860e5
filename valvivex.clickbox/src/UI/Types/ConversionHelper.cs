using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace valvivex.clickbox
{
    /// <summary>The text forms in which the user's settings keep window places, sizes and switches (invariant culture).</summary>
    [ComVisible(false)]
    internal static class ConversionHelper
    {
        public static string ToString(Rectangle value) =>
            string.Join(";", value.X, value.Y, value.Width, value.Height);

        public static string ToString(FormWindowState value) => value.ToString();

        public static string ToString(SizeF value) =>
            value.Width.ToString(CultureInfo.InvariantCulture) + ";" + value.Height.ToString(CultureInfo.InvariantCulture);

        public static string ToString(bool value) => value ? "1" : "0";

        public static Rectangle? ToRectangle(string value)
        {
            var parts = value?.Split(';');
            if (parts == null || parts.Length != 4) return null;
            int[] n = new int[4];
            for (int i = 0; i < 4; i++)
                if (!int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out n[i])) return null;
            return new Rectangle(n[0], n[1], n[2], n[3]);
        }

        public static FormWindowState? ToFormWindowState(string value) =>
            Enum.TryParse(value, out FormWindowState state) ? state : (FormWindowState?)null;

        public static SizeF? ToSizeF(string value)
        {
            var parts = value?.Split(';');
            if (parts == null || parts.Length != 2) return null;
            if (float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float w)
                && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float h))
                return new SizeF(w, h);
            return null;
        }

        public static bool? ToBoolean(string value)
        {
            if (value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase)) return true;
            if (value == "0" || string.Equals(value, "false", StringComparison.OrdinalIgnoreCase)) return false;
            return null;
        }
    }
}
