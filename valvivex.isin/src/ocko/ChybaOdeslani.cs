/*
 * Holds one error reported for a sent record and converts it between an XML node and an Xml
 * document. LoadFromXml copies the text of chybaZpracovani, typ and cislo, and parses datumChyby
 * only when that element exists. SaveToXml writes the four fields under a new root and returns
 * ExceptionWriter XML on failure.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using valvivex.isin.logger;

namespace valvivex.isin.ocko
{
    [ComVisible(false)]
    class ChybaOdeslani : IDisposable
    {
        public string ChybaZpracovani { get; set; }
        public string Typ { get; set; }
        public string Cislo { get; set; }
        public DateTime? DatumChyby { get; set; } // yyyyMMddTHH:mm:ss

        public void Dispose()
        {
        }
        public void LoadFromXml(XmlNode item)
        {
            ChybaZpracovani = item.SelectSingleNode("chybaZpracovani")?.InnerText;
            Typ = item.SelectSingleNode("typ")?.InnerText;
            Cislo = item.SelectSingleNode("cislo")?.InnerText;
            XmlNode datumChyby = item.SelectSingleNode("datumChyby");
            // DatumChyby stays null when datumChyby is absent; only a present element reaches
            // Helper.ToDateTime.
            DatumChyby = datumChyby == null ? null : Helper.ToDateTime(datumChyby);
        }

        public Xml SaveToXml(string root = "result")
        {
            Logger.Method();
            Xml xml = null;
            try
            {
                xml = new Xml("<" + root + " />");
                xml.CreateOrEditSingleValue("chybaZpracovani", ChybaZpracovani);
                xml.CreateOrEditSingleValue("typ", Typ);
                xml.CreateOrEditSingleValue("cislo", Cislo?.ToString());
                // The date part is written as yyyyMMdd without separators, followed by a literal T
                // and the time with colons.
                xml.CreateOrEditSingleValue("datumChyby", DatumChyby?.ToString("yyyyMMddTHH:mm:ss"));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (var exception = new ExceptionWriter(ex))
                {
                    xml = new Xml(exception.ToXmlAsString());
                }
            }
            Logger.Result();
            return xml;
        }
    }
}
