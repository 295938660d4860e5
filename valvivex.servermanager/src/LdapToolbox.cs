using System.Xml;

namespace valvivex.servermanager
{
    /// <summary>
    /// Text helpers for AIS descriptions: one written form of an AIS address, and SQL string
    /// literals.
    /// </summary>
    public static class LdapToolbox
    {
        /// <summary>
        /// Trims blanks and trailing slashes, so "http://h/a/" and " http://h/a" name one AIS.
        /// </summary>
        public static string NormalizeAisUrlValue(string aisUrl, string aisType)
        {
            return aisUrl == null ? null : aisUrl.Trim().TrimEnd('/');
        }

        /// <summary>
        /// A copy of the aisDb document with its aisUrl normalised.
        /// </summary>
        public static XmlDocument NormalizeAisUrl(XmlDocument doc)
        {
            var result = (XmlDocument)doc.CloneNode(true);
            var aisUrl = result.SelectSingleNode("/aisDb/aisUrl") as XmlElement;
            if (aisUrl != null)
            {
                var aisType = result.SelectSingleNode("/aisDb/aisType");
                aisUrl.InnerText = NormalizeAisUrlValue(aisUrl.InnerText, aisType == null ? null : aisType.InnerText);
            }

            return result;
        }

        public static string NormalizeAisUrl(string xml)
        {
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(xml);
            return NormalizeAisUrl(doc).OuterXml;
        }

        /// <summary>
        /// Doubles single quotes for a standard SQL string literal.
        /// </summary>
        public static string EscapeSqlString(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
