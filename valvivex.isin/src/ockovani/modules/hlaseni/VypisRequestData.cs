using System;
using System.Xml.Serialization;
using valvivex.isin.Tools;


namespace valvivex.isin.ockovani.modules.hlaseni
{
    /// <summary>
    /// Třída reprezentující požadavek pro vypsání typů hlášení.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.Guid("606AE2C0-8961-4436-A4C3-DB3ACBF470B8")]
    [XmlRoot(ElementName = "data")]
    public class VypisRequestData
    {
        /// <summary>
        /// Id epizody
        /// </summary>
        [XmlElement(ElementName = "cisloepizody")]
        public string cisloEpizody { get; set; }

        /// <summary>
        /// Kod PZP
        /// </summary>
        [XmlElement(ElementName = "poskytovatelpcz")]
        public string Pcz { get; set; }

        /// <summary>
        /// Datum od v rozmezí
        /// </summary>
        [XmlElement(ElementName = "datumhlaseniod")]
        public DateTime? HlaseniOd { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Datum do v rozmezí
        /// </summary>
        [XmlElement(ElementName = "datumhlasenido")]
        public DateTime? HlaseniDo { get; set; }

        /// <summary>
        /// Uzavřené nebo jen aktuální typy dle vstupů od
        /// </summary>
        [XmlElement(ElementName = "typhlasenisari")]
        public string HlaseniTyp { get; set; } = String.Empty;

    }
}
