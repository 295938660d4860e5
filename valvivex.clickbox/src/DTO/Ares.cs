/*
 * Wraps a company-registry reply held as Xml: Ares keeps the document and builds an AresResult
 * from it, while AresZaznam reads single fields of one record by element name and assembles a
 * printable address.
 */
using valvivex.clickbox.Tools;
using System;
using System.Text;

namespace valvivex.clickbox.dto
{
    namespace ares
    {
        /// <summary>
        /// Wraps a company-registry reply; each instance keeps the XML it was built from.
        /// </summary>
        public class Ares
        {
            public Xml xmlAres { get; set; }

            public DTO.Ares.AresResult AresOdpoved { get; set; }
            public Ares(Xml xml)
            {
                xmlAres = xml;
                AresOdpoved = new DTO.Ares.AresResult(xml);
            }

            /// <summary>
            /// Returns the parsed number or defaultValue, so "12a", empty or null give null unless
            /// a default is passed.
            /// </summary>
            public static int? ToInt(string value, int? defaultValue = null)
            {
                if (int.TryParse(value, out int intValue))
                    return intValue;
                return defaultValue;
            }

            /// <summary>
            /// Gives 1 when the root element has any child nodes and 0 otherwise, never a larger
            /// count.
            /// </summary>
            public int Count => xmlAres.DocumentElement.ChildNodes.Count != 0 ? 1 : 0;

            public class AresZaznam
            {
                private Xml xmlAres = default;
                public int? Ico => ToInt(xmlAres?.SelectSingleValue("ico")); 

                public string Nazev => xmlAres?.SelectSingleValue("nazev");

                public string Obec => xmlAres?.SelectSingleValue("obec");

                public string Ulice => xmlAres?.SelectSingleValue("ulice");

                public string Popisne => xmlAres?.SelectSingleValue("popisne");

                public string Orientacni => xmlAres?.SelectSingleValue("orientacni");

                public string Psc => xmlAres?.SelectSingleValue("psc");

                public AresZaznam(Xml xml)
                {
                    xmlAres = xml;
                }

                /// <summary>
                /// Leaves xmlAres null, so every field reads as null; Ico is null because ToInt
                /// receives null.
                /// </summary>
                public AresZaznam()
                {
                }

                public string FullAddress
                {
                    get
                    {
                        // A stored textovaadresa is returned unchanged. Otherwise Ulice "Dlouha",
                        // Popisne "12", Orientacni "3", Psc "11000" and Obec "Praha" give "Dlouha
                        // 12/3, 11000  Praha". Obec is the first part when Ulice fails
                        // Helper.IsNotNullOrEmpty.
                        if (xmlAres?.SelectSingleValue("textovaadresa") is string previousValue)
                            return previousValue;
                        StringBuilder sb = new StringBuilder(Helper.IsNotNullOrEmpty(Ulice) ? Ulice : Obec);
                        sb.Append(" ").Append(Popisne);
                        if (!string.IsNullOrEmpty(Orientacni))
                            sb.Append("/").Append(Orientacni);
                        if (Helper.IsNotNullOrEmpty(Psc) && Helper.IsNotNullOrEmpty(Obec))
                        {
                            sb.Append(", ").Append(Psc).Append("  ").Append(Obec);
                        }
                        // Trim removes the space left behind when Popisne and the later parts are
                        // empty.
                        return sb.ToString().Trim();
                    }
                }
            }
        }
    }
}
