/*
 * Wraps one Ares answer XML in a tree of objects whose properties read their values from the
 * document each time they are accessed. The Ares constructor loads the text and registers the are,
 * dtt and udt prefixes, then builds Odpoved. Odpoved builds AresZaznam, which in turn builds
 * ShodaICO, TypRegistru, PravniForma and Identifikace, and Identifikace builds AdresaARES with its
 * AdresaUIR. Every node holds the same document and namespace table. Nothing is parsed up front,
 * so a missing element only shows up when its property is read. The static ToInt and ToDateTime
 * turn element text into nullable numbers and dates for all the nested classes.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using valvivex.clickbox.Tools;

namespace valvivex.clickbox.dto
{
    /// <summary>
    /// Data vráceny Aresem při dotazu na osobu
    /// </summary>
    public class Ares
    {
        /// <summary>
        /// Path of the answer element whose attributes the four top-level properties read.
        /// </summary>
        private const string root = "result/are:Ares_odpovedi";
        /// <summary>
        /// Namespace table of this answer, handed on to the nested objects with the document.
        /// </summary>
        private readonly XmlNamespaceManager nsmgr;

        /// <summary>
        /// The answer this object was parsed from; the nested objects get the same document and
        /// look their values up in it lazily.
        /// </summary>
        public Xml xmlAres { get; set; } 

        /// <summary>
        /// Built in the constructor; gives the record count and search type and leads to the
        /// record.
        /// </summary>
        public Odpoved AresOdpoved { get; set; }

        /// <summary>
        /// Reads an attribute of the answer element; if the element or the attribute is missing,
        /// the access throws a NullReferenceException instead of returning null. Text that does not
        /// parse as a date gives null through ToDateTime.
        /// </summary>
        public DateTime? OdpovedDatumCas => ToDateTime(xmlAres.SelectSingleNode(root, nsmgr).Attributes["odpoved_datum_cas"].InnerText);

        /// <summary>
        /// Falls back to 0, not null, when the attribute text is not a whole number; for example,
        /// an empty attribute gives 0.
        /// </summary>
        public int? OdpovedPocet => ToInt(xmlAres.SelectSingleNode(root, nsmgr).Attributes["odpoved_pocet"].InnerText, 0);

        /// <summary>
        /// Returned as raw attribute text, without conversion.
        /// </summary>
        public string OdpovedTyp => xmlAres.SelectSingleNode(root, nsmgr).Attributes["odpoved_typ"].InnerText;
        
        public string Id => xmlAres.SelectSingleNode(root, nsmgr).Attributes["Id"].InnerText;
        
        /// <summary>
        /// The XPath queries rely on the prefixes are, dtt and udt registered here; the nested
        /// objects keep this document and namespace table and only query them on access.
        /// </summary>
        public Ares(string xml)
        {
            // The whole answer stays in memory from here on, and every property below re-runs its
            // XPath query against this one document.
            xmlAres = new Xml(xml);

            // The table is built over the document's own name table so that the prefixes
            // registered next resolve in its queries.
            nsmgr = new XmlNamespaceManager(xmlAres.NameTable);
            nsmgr.AddNamespace("are", "http://wwwinfo.mfcr.cz/ares/xml_doc/schemas/ares/ares_answer/v_1.0.1");
            nsmgr.AddNamespace("dtt", "http://wwwinfo.mfcr.cz/ares/xml_doc/schemas/ares/ares_datatypes/v_1.0.4");
            nsmgr.AddNamespace("udt", "http://wwwinfo.mfcr.cz/ares/xml_doc/schemas/uvis_datatypes/v_1.0.1");

            // Runs after nsmgr is assigned, because each nested constructor stores the reference
            // it is given and uses it for all of its later queries.
            AresOdpoved = new Odpoved(xmlAres, nsmgr);
        }

        /// <summary>
        /// Null or non-numeric text gives defaultValue. For example, "12" gives 12, while "12a" or
        /// null gives null unless a default is passed.
        /// </summary>
        public static int? ToInt(string value, int? defaultValue = null)
        {
            int y;
            if (Int32.TryParse(value, out y)) return y;
            return defaultValue;
        }

        /// <summary>
        /// Uses DateTime.TryParse with the current culture. Null, empty or unparseable text gives
        /// null, and the ?. chains in the nested classes rely on this.
        /// </summary>
        public static DateTime? ToDateTime(string value)
        {
            DateTime y;
            if (DateTime.TryParse(value, out y)) return y;
            return null;
        }

        /// <summary>
        /// Odpověď 
        /// </summary>
        public class Odpoved
        {
            private const string root = "result/are:Ares_odpovedi/are:Odpoved";
            private readonly Xml xmlAres;
            private readonly XmlNamespaceManager nsmgr;

            /// <summary>
            /// Non-numeric text gives null, but a missing Pocet_zaznamu element throws because
            /// InnerText is read without ?.
            /// </summary>
            public int? PocetZaznamu => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Pocet_zaznamu", nsmgr).InnerText);

            public string TypVyhledani => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Typ_vyhledani", nsmgr).InnerText;

            public Odpoved(Xml xml, XmlNamespaceManager nsmgr)
            {
                xmlAres = xml;
                this.nsmgr = nsmgr;
                // The record object is created eagerly but reads nothing from the document yet.
                Zaznam = new AresZaznam(xml, nsmgr);
            }

            public AresZaznam Zaznam { get; set; }
                     
        }

        /// <summary>
        /// Záznam k odpoveď o osobu
        /// </summary>
        public class AresZaznam
        {
            private const string root = "result/are:Ares_odpovedi/are:Odpoved/are:Zaznam";
            private readonly Xml xmlAres;
            private readonly XmlNamespaceManager nsmgr;
            
            public AresZaznam(Xml xml, XmlNamespaceManager nsmgr)
            {
                xmlAres = xml;
                this.nsmgr = nsmgr;
                // Each sub-object only keeps the document and table; their values are queried when
                // accessed.
                ShodaICO = new ShodaICO(xml, nsmgr);
                TypRegistru = new TypRegistru(xml, nsmgr);
                PravniForma = new PravniForma(xml, nsmgr);
                Identifikace = new valvivex.clickbox.dto.Ares.Identifikace(xml, nsmgr);
            }

            /// <summary>
            /// Properties of the record use ?., so a missing element gives null instead of
            /// throwing. SelectSingleNode returns the first matching node, so when the answer holds
            /// several Zaznam elements these properties reflect only the first one.
            /// </summary>
            public string VyhledanoDle => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Vyhledano_dle", nsmgr)?.InnerText;

            public DateTime? DatumVzniku => ToDateTime(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Datum_vzniku", nsmgr)?.InnerText);

            public DateTime? DatumPlatnosti => ToDateTime(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Datum_platnosti", nsmgr)?.InnerText);

            public string ObchodniFirma => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Obchodni_firma", nsmgr)?.InnerText;

            /// <summary>
            /// Leading zeros in the text are lost in the int; for example, 00012345 becomes 12345.
            /// </summary>
            public int? ICO => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:ICO", nsmgr)?.InnerText);

            public int? KodFU => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Kod_FU", nsmgr)?.InnerText);

            public string PriznakySubjektu => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Priznaky_subjektu", nsmgr)?.InnerText;

            public ShodaICO ShodaICO { get; set; }

            public TypRegistru TypRegistru { get; set; }

            public PravniForma PravniForma { get; set; }

            public Identifikace Identifikace { get; set; }

            /// <summary>
            /// Composes street, house number, optional orientation number, postal code and
            /// municipality from AdresaARES. For example, street Hlavní, house 12, orientation 3a,
            /// PSC 11000 and municipality Praha give "Hlavní 12/3a, 11000  Praha", with two spaces
            /// before the municipality. Each part is fetched by a fresh query.
            /// </summary>
            public string FullAddress
            {
                get
                {
                    // A null street starts an empty builder, and a null CisloDomovni becomes an
                    // empty string through Nullable ToString. Missing parts therefore leave bare
                    // separators rather than throwing.
                    StringBuilder sb = new StringBuilder(Identifikace.AdresaARES.NazevUlice)
                    .Append(" ")
                    .Append(Identifikace.AdresaARES.CisloDomovni.ToString());
                    // The slash and orientation number are added only when that text is non-empty.
                    if (!string.IsNullOrEmpty(Identifikace.AdresaARES.CisloOrientacni))
                    {
                        sb.Append("/").Append(Identifikace.AdresaARES.CisloOrientacni);
                    }
                    // A null PSC appends nothing, leaving the comma and the spaces around the
                    // missing code.
                    sb.Append(", ").Append(Identifikace.AdresaARES.PSC).Append("  ").Append(Identifikace.AdresaARES.NazevObce);
                    return sb.ToString();
                }
                
            }
        }

        /// <summary>
        /// Identifikace
        /// </summary>
        public class Identifikace
        {
            public AdresaARES AdresaARES { get; set; }

            /// <summary>
            /// Holds no document itself and only passes the document and table on to AdresaARES.
            /// </summary>
            public Identifikace(Xml xml, XmlNamespaceManager nsmgr)
            {
                AdresaARES = new AdresaARES(xml, nsmgr);
            }
        }
       
        public class AdresaARES
        {
            private const string root = "result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES";
            private readonly Xml xmlAres;
            private readonly XmlNamespaceManager nsmgr;
            
            public AdresaARES(Xml xml, XmlNamespaceManager nsmgr)
            {
                xmlAres = xml;
                this.nsmgr = nsmgr;
                AdresaUIR = new AdresaUIR(xml, nsmgr);
            }

            /// <summary>
            /// IDAdresy and KodStatu read InnerText without ?., so a missing ID_adresy or Kod_statu
            /// element throws. The remaining address properties give null instead.
            /// </summary>
            public int? IDAdresy => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:ID_adresy", nsmgr).InnerText);

            public int? KodStatu => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Kod_statu", nsmgr).InnerText);

            public string NazevOkresu => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Nazev_okresu", nsmgr)?.InnerText;

            public string NazevObce => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Nazev_obce", nsmgr)?.InnerText;

            public string NazevCastiObce => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Nazev_casti_obce", nsmgr)?.InnerText;

            public string NazevMestskeCasti => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Nazev_mestske_casti", nsmgr)?.InnerText;

            public string NazevUlice => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Nazev_ulice", nsmgr)?.InnerText;

            public int? CisloDomovni => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Cislo_domovni", nsmgr)?.InnerText);

            public int? TypCisloDomovni => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Typ_cislo_domovni", nsmgr)?.InnerText);

            /// <summary>
            /// Kept as text, so letters in the orientation number survive. AdresaUIR reads its
            /// orientation number as an int, with a separate Pism_cislo_orientacni text.
            /// </summary>
            public string CisloOrientacni => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Cislo_orientacni", nsmgr)?.InnerText;

            /// <summary>
            /// Postal code text containing a space, such as 110 00, does not parse as an int and
            /// gives null.
            /// </summary>
            public int? PSC => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:PSC", nsmgr)?.InnerText);

            public AdresaUIR AdresaUIR { get; set; }
        }

        /// <summary>
        /// All fields here use ?. so any missing element in Adresa_UIR yields null on access.
        /// </summary>
        public class AdresaUIR
        {
            private const string root = "result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR";
            private readonly Xml xmlAres;
            private readonly XmlNamespaceManager nsmgr;

            public AdresaUIR(Xml xml, XmlNamespaceManager nsmgr)
            {
                xmlAres = xml;
                this.nsmgr = nsmgr;
            }

            /// <summary>
            /// These read udt children inside Adresa_UIR, which itself sits in the dtt namespace,
            /// so both prefixes must be registered.
            /// </summary>
            public int? KodOblasti => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_oblasti", nsmgr)?.InnerText);

            public int? KodKraje => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_kraje", nsmgr)?.InnerText);

            public int? KodOkresu => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_okresu", nsmgr)?.InnerText);

            public int? KodObce => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_obce", nsmgr)?.InnerText);

            public int? KodPobvod => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_pobvod", nsmgr)?.InnerText);

            public int? KodNobvod => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_nobvod", nsmgr)?.InnerText);

            public int? KodCastiObce => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_casti_obce", nsmgr)?.InnerText);

            public int? KodMestskeCasti => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_mestske_casti", nsmgr)?.InnerText);

            public int? PSC => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:PSC", nsmgr)?.InnerText);

            public int? KodUlice => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_ulice", nsmgr)?.InnerText);

            public int? CisloDomovni => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Cislo_domovni", nsmgr)?.InnerText);

            public int? TypCisloDomovni => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Typ_cislo_domovni", nsmgr)?.InnerText);

            /// <summary>
            /// Parsed as an int, unlike the text field in AdresaARES, so non-numeric text gives
            /// null.
            /// </summary>
            public int? CisloOrientacni => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Cislo_orientacni", nsmgr)?.InnerText);

            public string PismCisloOrientacni => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Pism_cislo_orientacni", nsmgr)?.InnerText;

            public int? KodAdresy => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_adresy", nsmgr)?.InnerText);

            public int? KodObjektu => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_objektu", nsmgr)?.InnerText);

        }

        public class ShodaICO
        {
            private const string root = "result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Shoda_ICO";
            private readonly Xml xmlAres;
            private readonly XmlNamespaceManager nsmgr;

            public ShodaICO(Xml xml, XmlNamespaceManager nsmgr)
            {
                xmlAres = xml;
                this.nsmgr = nsmgr;
            }

            /// <summary>
            /// A missing Kod element throws here because InnerText is read without ?.; the
            /// properties of ShodaICO, TypRegistru and PravniForma all read this way.
            /// </summary>
            public int? Kod => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Shoda_ICO/dtt:Kod", nsmgr).InnerText);
        }

        public class TypRegistru
        {
            private const string root = "result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Typ_registru";
            private readonly Xml xmlAres;
            private readonly XmlNamespaceManager nsmgr;

            public TypRegistru(Xml xml, XmlNamespaceManager nsmgr)
            {
                xmlAres = xml;
                this.nsmgr = nsmgr;
            }

            /// <summary>
            /// Kod and Text come from the same Typ_registru element but are fetched by two separate
            /// queries.
            /// </summary>
            public int? Kod => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Typ_registru/dtt:Kod", nsmgr).InnerText);

            public string Text => xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Typ_registru/dtt:Text", nsmgr).InnerText;

        }

        public class PravniForma
        {
            private const string root = "result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Pravni_forma";
            private readonly Xml xmlAres;
            private readonly XmlNamespaceManager nsmgr;

            public PravniForma(Xml xml, XmlNamespaceManager nsmgr)
            {
                xmlAres = xml;
                this.nsmgr = nsmgr;
            }

            /// <summary>
            /// Returns null for non-numeric text but throws when Kod_PF is absent.
            /// </summary>
            public int? KodPF => ToInt(xmlAres.SelectSingleNode("result/are:Ares_odpovedi/are:Odpoved/are:Zaznam/are:Pravni_forma/dtt:Kod_PF", nsmgr).InnerText);
        }

    }

}
