using System.Xml.Linq;
using System.Runtime.InteropServices;
using valvivex.isin.ocko;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using valvivex.isin.logger;

namespace valvivex.isin._Ockovani.DTo.Pacient
{
    /// <summary>
    /// Passes a reply through unparsed, wrapping the raw text in a body element.
    /// </summary>
    [ComVisible(false)]
    class PlainTextResult : ocko.IOckoObjects
    {
        /// <summary>
        /// Nastaveni vlastnosti ze vstupu
        /// </summary>
        /// <param name="xml">string ve formatu xml s daty</param>
        /// <returns></returns>
        public bool LoadFromString(string xml)
        {
            // The text is stored as is; no XML parsing happens, so this never returns false.
            Body = xml;
            return true;
        }

        /// <summary>
        /// Nastaveni vlastnosti ze vstupu
        /// </summary>
        /// <param name="xml">XML dokument s daty</param>
        /// <returns></returns>
        public bool LoadFromXml(Xml xml)
        {
            // Stores the serialized form of the document, so SaveToXml escapes it as text rather
            // than embedding elements.
            Body = xml.ToString();
            return true;
        }

        /// <summary>
        /// Vystup
        /// </summary>
        /// <param name="root">jmeno root elementu</param>
        /// <returns>Xml dokument</returns>
        public Xml SaveToXml(string root = "result")
        {
            // Body becomes element text, so markup in it is escaped, for example "<a/>" is written
            // as "&lt;a/&gt;".
            XDocument xDoc = new XDocument(
                new XElement(root,
                new XElement("body", Body)
                ));

            return new Xml(Tools.XmlHelper.XmlHelper.ToXmlDocument(xDoc));
        }

        #region Property

        /// <summary>
        /// Telo zpravy
        /// </summary>
        public string Body { get; private set; }

        /// <summary>
        /// Identifikator externiho systemu - umisteny ve webove sluzbe
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Pomocna trida
        /// </summary>
        public valvivex.isin.ocko.OckoCommonProperty Result { get; set; } = new valvivex.isin.ocko.OckoCommonProperty();
        #endregion

        #region Dispose        
        public void Clear()
        {
        }
        /// <summary>
        /// Result is set to null, so any later access to Result after Dispose throws.
        /// </summary>
        public void Dispose()
        {
            Logger.Method();
            Clear();
            this.Result.Dispose();
            this.Result = null;
        }
        #endregion
    }
}
