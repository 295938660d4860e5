/*
 * Holds one send-error record with four fields. LoadFromXml fills them from the child elements of
 * an XML node, and SaveToXml writes them back as a new XML document.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules {
   [ComVisible( false )]
    internal class ChybaOdeslani : IDisposable {
        public string ChybaZpracovani { get; set; }
        public string Typ { get; set; }
        public string Cislo { get; set; }
        public DateTime? DatumChyby { get; set; }

        public void Dispose() {

        }

        public void LoadFromXml( XmlNode item ) {
            // Each missing child element leaves its property null instead of throwing.
            ChybaZpracovani = item.SelectSingleNode( "chybaZpracovani" )?.InnerText;
            Typ = item.SelectSingleNode( "typ" )?.InnerText;
            Cislo = item.SelectSingleNode( "cislo" )?.InnerText;
            DatumChyby  = item.SelectSingleNode( "datumChyby" )?.ToDateTime();
        }

        public Xml SaveToXml( string root = "result" ) {
            Logger.Method();
            Xml xml = null;
            try {
                xml = new Xml( $"<{root} />" );

                xml.CreateOrEditSingleValue( "chybaZpracovani", ChybaZpracovani );
                xml.CreateOrEditSingleValue( "typ", Typ );
                xml.CreateOrEditSingleValue( "cislo", Cislo );
                // The date text is eight digits, a literal T and the time with colons. A null date
                // passes null as the value.
                xml.CreateOrEditSingleValue( "datumChyby", DatumChyby?.ToString( "yyyyMMddTHH:mm:ss" ) );

            } catch(Exception e) {
                Logger.Exception( e, false );
                using (ExceptionWriter writer = new ExceptionWriter(e)){
                   // On failure the caller receives the exception's XML in place of a partly built
                   // result.
                   xml = new Xml(writer.ToXmlAsString());
                }

            }
            Logger.Result();
            return xml;
        }
    }
}
