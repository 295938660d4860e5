using valvivex.isin.ocko;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using valvivex.isin.logger;

namespace valvivex.isin.dto
{
    /// <summary>
    /// Result of a patient update: a single vysledek value read from the reply.
    /// </summary>
    class AktualizovatPacientaVysledek : IOckoObjects
    {
        /// <summary>
        /// Nastaveni vlastnosti ze vstupu
        /// </summary>
        /// <param name="xml">string ve formatu xml s daty</param>
        /// <returns></returns>
        public bool LoadFromString(string xml)
        {
            return LoadFromXml(new Xml(xml));
        }

        /// <summary>
        /// Nastaveni vlastnosti ze vstupu
        /// </summary>
        /// <param name="xml">XML dokument s daty</param>
        /// <returns></returns>
        public bool LoadFromXml(Xml xml)
        {
            // Two shapes are accepted: vysledek directly under the root, or wrapped in an item
            // element; the direct one wins if both exist.
            if (xml.SelectSingleValue("vysledek") != null)
            {
                this.Vysledek = xml.SelectSingleValue("vysledek");
                return true;
            }
            if (xml.SelectSingleValue("item/vysledek") != null)
            {
                this.Vysledek = xml.SelectSingleValue("item/vysledek");
                return true;
            }
            // False means neither shape matched and Vysledek keeps its previous value.
            return false;
        }

        /// <summary>
        /// Vystup
        /// </summary>
        /// <param name="root">jmeno root elementu</param>
        /// <returns>Xml dokument</returns>
        public Xml SaveToXml(string root = "result")
        {
            // root is inserted into markup unescaped, so it must be a valid element name.
            Xml xml = new Xml($"<{root} />");
            xml.CreateOrEditSingleValue("vysledek", Vysledek);
            return xml;
        }

        #region Property
        /// <summary>
        /// Identifikator externiho systemu - umisteny ve webove sluzbe
        /// </summary>
        public string ID { get; set; }

        public string Vysledek { get; private set; }


        /// <summary>
        /// Pomocna trida
        /// </summary>
        public OckoCommonProperty Result { get; set; } = new OckoCommonProperty();
        #endregion

        #region Dispose        
        public void Clear()
        {
        }
        /// <summary>
        /// Result is nulled here, so the object cannot be reused after Dispose.
        /// </summary>
        public void Dispose()
        {
            Logger.Method();
            this.Result.Dispose();
            this.Result = null;
        }
        #endregion
    }
}
