/*
 * Represents one vaccination entry read from a result item and writes it back as XML. LoadFromXml
 * copies the text of the item's child elements into properties, nesting the provider under Subjekt
 * and turning each nemoci element into a Nemoc. SaveToXml rebuilds a matching element tree, or a
 * stav message when no date was loaded. If building fails, it returns error XML from
 * ExceptionWriter instead. VakcinaceOckovaciPrukaz creates one instance per item, sets ID before
 * loading, and later calls Clear and then Dispose on it.
 */
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.isin.dto
{
    [ComVisible(false)]
    internal class Ockovani : IDisposable
    {
        /// <summary>
        /// Identifikator externiho systemu - umisteny ve webove sluzbe
        /// </summary>
        public string ID { get; set; }
        public DateTime? Datum { get; private set; }
        public string Id { get; private set; }
        public string Kod { get; private set; }
        public string Nazev { get; private set; }
        public string Sarze { get; private set; }
        public string Typ { get; private set; }
        public string KodSUKL { get; private set; }
        public string AplikacniCesta { get; private set; }
        public string MistoAplikace { get; private set; }
        public List<Nemoc> Nemoci { get; private set; } = new List<Nemoc>();
        public Provedl Subjekt { get; private set; } = new Provedl();
        public string Poznamka { get; private set; }
        public int? PoradiDavky { get; private set; }
        public DateTime? Expirace { get; private set; }

        /// <summary>
        /// Clear sets Nemoci and Subjekt to null. After it, LoadFromXml, and SaveToXml with a
        /// loaded Datum, would both dereference those nulls. Dispose uses ?. on Nemoci, so it may
        /// still run after Clear.
        /// </summary>
        public void Clear()
        {
            Nemoci.Clear();
            Nemoci = null;
            Subjekt = null;
        }

        public void LoadFromXml(XmlNode item)
        {
            Logger.Method();
            Datum = Helper.ToDateTime(item.SelectSingleNode("datum"));
            // Each field uses ?., so a missing child element leaves the property null instead of
            // throwing.
            Id = item.SelectSingleNode("id")?.InnerText;
            Kod = item.SelectSingleNode("kod")?.InnerText;
            Nazev = item.SelectSingleNode("nazev")?.InnerText;
            Sarze = item.SelectSingleNode("sarze")?.InnerText;
            Typ = item.SelectSingleNode("typ")?.InnerText;
            KodSUKL = item.SelectSingleNode("kodSUKL")?.InnerText;
            AplikacniCesta = item.SelectSingleNode("aplikacniCesta")?.InnerText;
            MistoAplikace = item.SelectSingleNode("mistoAplikace")?.InnerText;
            this.Subjekt.Ico = item.SelectSingleNode("subjekt/ico")?.InnerText;
            this.Subjekt.Nazev = item.SelectSingleNode("subjekt/nazev")?.InnerText;
            this.Poznamka = item.SelectSingleNode("poznamka")?.InnerText;
            XmlNode poradiDavky = item.SelectSingleNode("poradiDavky");
            // PoradiDavky stays null when poradiDavky is absent; only a present element is passed
            // to Helper.ToInt.
            PoradiDavky = poradiDavky == null ? null : Helper.ToInt(poradiDavky);

            // Each nemoci child element is one disease, so two such elements give two Nemoc
            // entries. They are appended to the existing list, so a second load without Clear adds
            // to the entries from the first.
            foreach (XmlNode nemoc in item.SelectNodes("nemoci"))
            {
                Nemoc n = new Nemoc()
                {
                    Kod = nemoc.SelectSingleNode("kod")?.InnerText,
                    Nazev = nemoc.SelectSingleNode("nazev")?.InnerText
                };
                this.Nemoci.Add(n);
            }
        }
        public Xml SaveToXml(string root = "result")
        {
            Logger.Method();
            Xml xml = new Xml();
            try
            {
                XDocument xDoc;
                // Datum marks a loaded record. Without it the whole output is a single stav
                // element naming ID, and the root parameter is not used.
                if (Datum == null)
                {
                    xDoc = new XDocument(new XElement("stav", $"Očkovací průkaz pacienta '{this.ID}' nenalezen."));
                }
                else
                {
                    xDoc = new XDocument(new XElement(root));
                    // Datum is written as date only, in yyyy-MM-dd form, so any time part is
                    // dropped.
                    Helper.AddElement(xDoc, "datum", Datum?.ToString("yyyy-MM-dd"));
                    Helper.AddElement(xDoc, "id", Id);
                    Helper.AddElement(xDoc, "kod", Kod);
                    Helper.AddElement(xDoc, "nazev", Nazev);
                    Helper.AddElement(xDoc, "sarze", Sarze);
                    Helper.AddElement(xDoc, "typ", Typ);
                    Helper.AddElement(xDoc, "kodSUKL", KodSUKL);
                    Helper.AddElement(xDoc, "aplikacniCesta", AplikacniCesta);
                    Helper.AddElement(xDoc, "mistoAplikace", MistoAplikace);
                    if (Nemoci.Count > 0)
                    {
                        // Each disease becomes its own nemoci element directly under the root,
                        // which mirrors the input shape that LoadFromXml reads.
                        foreach (var nemoc in Nemoci)
                        {
                            var xNemoc = new XDocument(new XElement("nemoci"));
                            xNemoc.Root.Add(new XElement("kod", nemoc.Kod));
                            xNemoc.Root.Add(new XElement("nazev", nemoc.Nazev));
                            xDoc.Root.Add(xNemoc.Root);
                        }
                    }
                    // ico and nazev are added inside the subjekt element.
                    xDoc.Root.Add(new XElement("subjekt",
                    new XElement("ico", Subjekt.Ico),
                    new XElement("nazev", Subjekt.Nazev)
                    ));
                    Helper.AddElement(xDoc, "poznamka", Poznamka);
                    Helper.AddElement(xDoc, "poradiDavky", PoradiDavky?.ToString());
                    Helper.AddElement(xDoc, "expirace", Expirace?.ToString("yyyy-MM-ddTHH:mm:ss"));
                }
                xml = new Xml(Tools.XmlHelper.XmlHelper.ToXmlDocument(xDoc));
            }
            catch (Exception ex)
            {
                // On failure the caller gets the XML produced by ExceptionWriter in place of a
                // partial record.
                Logger.Exception(ex, false);
                using (var exception = new ExceptionWriter(ex))
                {
                    xml = new Xml(exception.ToXmlAsString());
                }
            }
            Logger.Result();
            return xml;
        }
        public void Dispose()
        {
            Nemoci?.Clear();
            Subjekt = null;
        }

        /// <summary>
        /// Describes who gave the vaccination; only Ico and Nazev are read and written, inside the
        /// subjekt element.
        /// </summary>
        internal class Provedl
        {
            public string Ico { get; set; }
            public string Nazev { get; set; }
        }
        /// <summary>
        /// One disease covered by the vaccination, filled from the kod and nazev of a nemoci
        /// element.
        /// </summary>
        internal class Nemoc
        {
            public string Kod { get; set; }
            public string Nazev { get; set; }
        }
    }
}
