/*
 * Reads configuration values from an initialization XML element supplied through SetInitializeDoc,
 * which must be called before any getter because each one queries InitializeDoc with an XPath
 * relative to that element. Each value has a TryGet method that reports whether the child element
 * exists with non-blank, and where checked, parsable text. A property built on each TryGet either
 * substitutes a default, returns null with a trace message, or throws ArgumentException. The
 * static switch controls tracing of creation, disposal and each newly set document.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.raldezo
{
    [ComVisible(false)]
    public class InitializeDocWrapper : IInitializeDoc, IDisposable
    {
        /// <summary>
        /// The switch is named after the lowercase class name and, through the "1" default value,
        /// is enabled unless configuration overrides it.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(InitializeDocWrapper).Name.ToLowerInvariant(), String.Format("Protokoluje rozhraní {0}", typeof(InitializeDocWrapper)),"1");

        #region fields busisess properties
        public bool Disposing { get; private set; }

        public XmlElement InitializeDoc { get; private set; }

        public Guid AisDbid
        {
            // An absent, blank or unparsable AisDbid element gives Guid.Empty instead of an error.
            get { return TryGetAisDbid(out Guid result) ? result : Guid.Empty; }
        }

        public XmlElement Manifest
        {
            get
            {
                // Unlike the other getters this throws instead of defaulting.
                var x = InitializeDoc.SelectSingleNode("aisDb") as XmlElement
                    ?? throw new ArgumentException("V initializeDoc není uveden Manifest, tedy element aisDb");
                return x;
            }
        }

        public string NetType
        {
            // Defaults to "0" when the element is missing or its text is not an integer.
            get { return TryGetNetType(out string result) ? result : "0"; }
        }

        public string ServerName
        {
            get
            {
                // A missing value is only traced; the property still returns null.
                if (!TryGetServerName(out string result))
                    Trace.WriteLineIf(ssIntf.Enabled, String.Format("[valvivex.tools]|*InitailizeDocWrapper|{0}|{1}", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffffzzz"), "V initializeDoc není uveden ServerName nebo je špatně naformátovaný"));
                return result;
            }
        }

        public string ServerPort
        {
            get
            {
                if (!TryGetServerPort(out string result))
                    Trace.WriteLineIf(ssIntf.Enabled, String.Format("[valvivex.tools]|*InitailizeDocWrapper|{0}|{1}", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffffzzz"), "V initializeDoc není uveden ServerPort nebo je špatně naformátovaný"));
                return result;
            }
        }
        #endregion

        #region not used in ssIntf
        public string AisType
        {
            // Both values are read below the aisDb element, and the properties throw when a value
            // is missing, unlike the defaulting getters above.
            get { return TryGetAisType(out string result) ? result : throw new ArgumentException("V initializeDoc není uveden AisType"); }
        }

        public string AisUrl
        {
            get { return TryGetAisUrl(out string result) ? result : throw new ArgumentException("V initializeDoc není uveden AisUrl"); }
        }
        #endregion

        #region constructor
        public InitializeDocWrapper()
        {
            Trace.WriteIf(ssIntf.Enabled, String.Format("[valvivex.tools]|+InitailizeDocWrapper|{0}|", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffffzzz")));
        }
        #endregion

        public void Dispose()
        {
            // Only sets the flag and traces once. InitializeDoc keeps its reference, so getters
            // still work afterwards.
            if (Disposing)
                return;
            Disposing = true;
            Trace.WriteIf(ssIntf.Enabled, String.Format("[valvivex.tools]|-InitailizeDocWrapper|{0}|", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffffzzz")));
        }

        public void SetInitializeDoc(XmlElement initializeDoc)
        {
            // Replaces any earlier document. Null is accepted here, but then every later getter
            // throws NullReferenceException.
            this.InitializeDoc = initializeDoc;
            // ToString is built even with tracing off; it does not throw for a missing aisDb.
            Trace.WriteIf(ssIntf.Enabled, String.Format("[valvivex.tools]|+InitailizeDocWrapper.SetInitializeDoc|{0}|{1}|", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffffzzz"), this.ToString()));
        }
        #region debug overrides
        public override string ToString()
        {
            // The aisDb element is read directly, so a missing one prints empty like the other
            // parts instead of throwing as Manifest does.
            return $"InitializeDocW|{AisDbid}|{NetType}|{ServerName}|{ServerPort}|{InitializeDoc.SelectSingleNode("aisDb")}";
        }
        #endregion

        #region TryGet funkce
        public bool TryGetAisDbid(out Guid aisDbId)
        {
            bool ok = true;
            // XPath element names are case-sensitive, so AisDbid here and aisDb used elsewhere are
            // different elements.
            var findXml = InitializeDoc.SelectSingleNode("AisDbid");
            // The text is trimmed before Guid.TryParse. Any failure leaves aisDbId at Guid.Empty
            // and returns false.
            if (findXml == null || String.IsNullOrWhiteSpace(findXml.InnerText) || !Guid.TryParse(findXml.InnerText.Trim(), out aisDbId))
            {
                ok = false;
                aisDbId = Guid.Empty;
            }
            return ok;
        }

        /// <summary>
        /// Try get the SecondO`sconnnection string to the database
        /// </summary>
        /// <param name="result">connection string</param>
        /// <returns>Return true if there is information in the field int the xml document</returns>
        public bool TryGetDentistConnectionString(out string result)
        {
            bool ok;
            var findXml = InitializeDoc.SelectSingleNode("DentistConnectionString");
            if (findXml == null || String.IsNullOrWhiteSpace(findXml.InnerText))
            {
                result = null;
                ok = false;
            }
            else
            {
                result = findXml.InnerText.Trim();
                ok = true;
            }
            return ok;
        }

        public bool TryGetDentistGuidZZ(out Guid result)
        {
            bool ok;
            var findXml = InitializeDoc.SelectSingleNode("DentistGuidZZ");
            // When parsing fails, Guid.TryParse itself sets result to Guid.Empty.
            if (findXml == null || String.IsNullOrWhiteSpace(findXml.InnerText))
            {
                result = Guid.Empty;
                ok = false;
            }
            else ok = Guid.TryParse(findXml.InnerText, out result);
            return ok;
        }

        public bool TryGetAisType(out string result)
        {
            bool ok = true;
            // Failure gives an empty string here, whereas the other string TryGet methods give
            // null.
            var findXml = InitializeDoc.SelectSingleNode("aisDb/aisType");
            if (findXml == null || String.IsNullOrWhiteSpace(findXml.InnerText))
            {
                ok = false;
                result = string.Empty;
            }
            else result = findXml.InnerText.Trim();
            return ok;
        }

        public bool TryGetAisUrl(out string result)
        {
            bool ok = true;
            var findXml = InitializeDoc.SelectSingleNode("aisDb/aisUrl");
            if (findXml == null || String.IsNullOrWhiteSpace(findXml.InnerText))
            {
                ok = false;
                result = string.Empty;
            }
            else result = findXml.InnerText.Trim();
            return ok;
        }

        public bool TryGetNetType(out string result)
        {
            bool ok;
            var findXml = InitializeDoc.SelectSingleNode("NetType");
            // The integer parse only validates; the trimmed text is what is returned. For " 2 "
            // the result is "2", while "x" returns false and null.
            if (findXml == null || String.IsNullOrWhiteSpace(findXml.InnerText) || !Int32.TryParse(findXml.InnerText.Trim(), out _))
            {
                ok = false;
                result = null;
            }
            else
            {
                result = findXml.InnerText.Trim();
                ok = true;
            }
            return ok;
        }

        public bool TryGetServerName(out string serverName)
        {
            bool ok;
            // Server name and port are returned as trimmed text with no format check, so any
            // non-blank port text is accepted.
            XmlNode xmlNode = InitializeDoc.SelectSingleNode("ServerName");
            if (xmlNode == null || string.IsNullOrWhiteSpace(xmlNode.InnerText))
            {
                ok = false;
                serverName = null;
            }
            else
            {
                ok = true;
                serverName = xmlNode.InnerText.Trim();
            }
            return ok;
        }

        public bool TryGetServerPort(out string result)
        {
            bool ok;
            XmlNode xmlNode = InitializeDoc.SelectSingleNode("ServerPort");
            if (xmlNode == null || String.IsNullOrWhiteSpace(xmlNode.InnerText))
            {
                result = null;
                ok = false;
            }
            else
            {
                result = xmlNode.InnerText.Trim();
                ok = true;
            }
            return ok;
        }
        #endregion
    }
}
