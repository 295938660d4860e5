/*
 * Declares two-way string conversions for numbers, booleans, FormWindowState and drawing types
 * such as Point, Rectangle and SizeF, plus clamping helpers. It is hidden from COM.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace valvivex.lib.Helpers
{
    [ComVisible(false)]
    [Guid("AEE2D368-00D9-48BE-9C62-B8CA98598CF1")]
    public interface IConversionHelper_v1 : IConversionHelper
    {
        /// <summary>
        /// Between, MaxValue and MinValue return nothing and work through ref, so the argument must
        /// be an assignable int variable whose value may change.
        /// </summary>
        void Between(ref int value, int minValue, int maxValue);
        void MaxValue(ref int value, int maxValue);
        void MinValue(ref int value, int minValue);
        bool ToBoolean(string value);
        FormWindowState ToFormWindowState(string value);
        int ToInt(string value, int defaultValue);
        int ToInt32(string value);
        Point ToPoint(string value);
        Rectangle ToRectangle(string value);
        float ToSingle(string value);
        SizeF ToSizeF(string value);
        string ToString(bool value);
        string ToString(float value);
        string ToString(FormWindowState windowState);
        string ToString(int value);
        string ToString(Point value);
        string ToString(Rectangle value);
        string ToString(SizeF value);
    }
}
