/*
 * Exposes the static ConversionHelper routines as an instance that implements
 * IConversionHelper_v2, so callers can reach them through that interface. Every member forwards
 * its arguments unchanged and returns the helper's result. Parsing, defaults and failure behaviour
 * are entirely those of ConversionHelper. The wrapper holds no state of its own.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using VALVIVEX.Tools.Helpers;
using Newtonsoft.Json.Linq;
using valvivex.lib.Helpers;

namespace VALVIVEX.Tools.HelpersWrap
{
    [ComVisible(false)]
    public class ConversionHelperWrapper : IConversionHelper_v2
    {
        /// <summary>
        /// value is passed on by ref, so whatever the helper assigns to it reaches the caller's
        /// variable; the same holds for MaxValue and MinValue.
        /// </summary>
        public void Between(ref int value, int minValue, int maxValue)
        {
            ConversionHelper.Between(ref value, minValue, maxValue);
        }

        public void MaxValue(ref int value, int maxValue)
        {
            ConversionHelper.MaxValue(ref value, maxValue);
        }

        public void MinValue(ref int value, int minValue)
        {
            ConversionHelper.MinValue(ref value, minValue);
        }

        public bool ToBoolean(string value)
        {
            return ConversionHelper.ToBoolean(value);
        }

        public FormWindowState ToFormWindowState(string value)
        {
            return ConversionHelper.ToFormWindowState(value);
        }

        /// <summary>
        /// Two integer parsers are exposed: this one passes a caller-supplied fallback along, while
        /// ToInt32 takes none.
        /// </summary>
        public int ToInt(string value, int defaultValue)
        {
            return ConversionHelper.ToInt(value, defaultValue);
        }

        public int ToInt32(string value)
        {
            return ConversionHelper.ToInt32(value);
        }

        /// <summary>
        /// ToJson and ToJsonArray return Newtonsoft.Json types, so callers of the interface depend
        /// on that library.
        /// </summary>
        public JObject ToJson(string jsonString)
        {
            return ConversionHelper.ToJson(jsonString);
        }

        public JArray ToJsonArray(string jsonString)
        {
            return ConversionHelper.ToJsonArray(jsonString);
        }

        public System.Drawing.Point ToPoint(string value)
        {
            return ConversionHelper.ToPoint(value);
        }

        public System.Drawing.Rectangle ToRectangle(string value)
        {
            return ConversionHelper.ToRectangle(value);
        }

        public float ToSingle(string value)
        {
            return ConversionHelper.ToSingle(value);
        }

        public SizeF ToSizeF(string value)
        {
            return ConversionHelper.ToSizeF(value);
        }

        /// <summary>
        /// Seven ToString overloads are chosen by argument type, and each forwards to the helper's
        /// overload for that type.
        /// </summary>
        public string ToString(bool value)
        {
            return ConversionHelper.ToString(value);
        }

        public string ToString(float value)
        {
            return ConversionHelper.ToString(value);
        }

        public string ToString(FormWindowState windowState)
        {
            return ConversionHelper.ToString(windowState);
        }

        public string ToString(int value)
        {
            return ConversionHelper.ToString(value);
        }

        public string ToString(System.Drawing.Point value)
        {
            return ConversionHelper.ToString(value);
        }

        public string ToString(System.Drawing.Rectangle value)
        {
            return ConversionHelper.ToString(value);
        }

        public string ToString(SizeF value)
        {
            return ConversionHelper.ToString(value);
        }

        /// <summary>
        /// Two XML forms are offered: XDocument from LINQ to XML, and the XmlDocument DOM below.
        /// </summary>
        public XDocument ToXDocument(string xmlString)
        {
            return ConversionHelper.ToXDocument(xmlString);
        }

        public XmlDocument ToXml(string xmlString)
        {
            return ConversionHelper.ToXml(xmlString);
        }
    }
}
