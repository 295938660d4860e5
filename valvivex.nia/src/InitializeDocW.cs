/*
 * Wraps an initialize XML element and reads its settings from child elements by XPath relative to
 * that element. Each setting has a TryGet method that returns false with a fallback value when the
 * node is missing, blank or unparsable. The properties call these methods and throw
 * ArgumentException on failure, except ServerName and ServerPort, which only log at info level and
 * return null. Manifest and the AIS type and URL come from the aisDb child. Dispose empties the
 * wrapped element itself, so later reads through this wrapper or through any other holder of that
 * element find nothing.
 */
using valvivex.nia.logger;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;

namespace valvivex.nia
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public class InitializeDocW : IServerIDInitializeDoc, IDisposable
    {
        /// <summary>
        /// The element passed to the constructor is kept as is, not copied, and every XPath in this
        /// class is evaluated against it.
        /// </summary>
        private XmlElement element { get; set; }

        public InitializeDocW(XmlElement initializeDoc)
        {
            this.element = initializeDoc;
        }

        public void Dispose()
        {
            // XmlElement.RemoveAll removes all attributes and child nodes of the element. This
            // changes the caller's document, not just this wrapper.
            element?.RemoveAll();
        }

        public Guid AisDbid
        {
            get
            {
                // A missing or malformed AisDbid throws rather than returning Guid.Empty, so
                // callers that must not throw use TryGetAisDbid.
                if (!TryGetAisDbid(out Guid aisDbid))
                    throw new ArgumentException(string.Format("V initializeDoc není uveden AisDbid nebo je špatně naformátovaný"));
                return aisDbid;
            }
        }

        public XmlElement Manifest
        {
            get
            {
                // Only a direct child named exactly aisDb counts, because XPath names are
                // case-sensitive.
                var n = this.element.SelectSingleNode("aisDb") as XmlElement;
                if (n == null)
                    throw new ArgumentException(string.Format("V initializeDoc není uveden Manifest, tedy element aisDb"));
                return n;
            }
        }

        public string NetType
        {
            get
            {
                if (!TryGetNetType(out string netType))
                    throw new ArgumentException(string.Format("V initializeDoc není uveden NetType nebo je špatně naformátovaný"));
                return netType;
            }
        }

        public string ServerName
        {
            get
            {
                if (!TryGetServerName(out string serverName))
                {
                    // ServerName is optional here: a missing value is logged and null is returned.
                    Logger.Info("V initializeDoc není uveden ServerName nebo je špatně naformátovaný");
                }
                return serverName;
            }
        }

        public string ServerPort
        {
            get
            {
                if (!TryGetServerPort(out string serverPort))
                {
                    Logger.Info("V initializeDoc není uveden ServerPort nebo je špatně naformátovaný");
                }
                return serverPort;
            }
        }

        public string AisType
        {
            get
            {
                if (!TryGetAisType(out string aisType))
                    throw new ArgumentException(string.Format("V initializeDoc není uveden AisType"));
                return aisType;
            }
        }

        public string AisUrl
        {
            get
            {
                if (!TryGetAisUrl(out string aisUrl))
                    throw new ArgumentException(string.Format("V initializeDoc není uveden AisUrl"));
                return aisUrl;
            }
        }

        /// <summary>
        /// Reads the throwing properties, so ToString itself throws when AisDbid, NetType or aisDb
        /// is missing. A missing ServerName or ServerPort only prints as an empty field.
        /// </summary>
        public override string ToString()
        {
            return string.Format("InitializeDocW|{0}|{1}|{2}|{3}|{4}",
              this.AisDbid,
              this.NetType,
              this.ServerName,
              this.ServerPort,
              this.Manifest);
        }

        public bool TryGetAisDbid(out Guid aisDbId)
        {
            var result = true;
            var n = this.element.SelectSingleNode("AisDbid");
            // The text is trimmed before parsing, and Guid.TryParse also accepts the 32-hex-digit
            // form without hyphens. When any check fails, the out value is set to Guid.Empty.
            if (n == null || string.IsNullOrWhiteSpace(n.InnerText) || !Guid.TryParse(n.InnerText.Trim(), out aisDbId))
            {
                result = false;
                aisDbId = Guid.Empty;
            }
            return result;
        }

        public bool TryGetDentistConnectionString(out string result)
        {
            bool returnResult;

            var n = this.element.SelectSingleNode("DentistConnectionString");
            if (n == null || string.IsNullOrWhiteSpace(n.InnerText))
            {
                result = null;
                returnResult = false;
            }
            else
            {
                result = n.InnerText.Trim();
                returnResult = true;
            }
            return returnResult;
        }

        public bool TryGetDentistGuidZZ(out Guid result)
        {
            bool returnResult;

            var n = this.element.SelectSingleNode("DentistGuidZZ");
            if (n == null || string.IsNullOrWhiteSpace(n.InnerText))
            {
                result = Guid.Empty;
                returnResult = false;
            }
            else
            {
                // If parsing fails, Guid.TryParse sets result to Guid.Empty and the method returns
                // false.
                returnResult = Guid.TryParse(n.InnerText, out result);
            }
            return returnResult;
        }

        public bool TryGetAisType(out string result)
        {
            var returnResult = true;
            // AisType and AisUrl sit one level down, under aisDb. On failure they give
            // String.Empty, where the other string getters give null.
            var n = this.element.SelectSingleNode("aisDb/aisType");
            if (n == null || string.IsNullOrWhiteSpace(n.InnerText))
            {
                returnResult = false;
                result = String.Empty;
            }
            else
            {
                result = n.InnerText.Trim();
            }
            return returnResult;
        }

        public bool TryGetAisUrl(out string result)
        {
            var returnResult = true;
            var n = this.element.SelectSingleNode("aisDb/aisUrl");
            if (n == null || string.IsNullOrWhiteSpace(n.InnerText))
            {
                returnResult = false;
                result = string.Empty;
            }
            else
            {
                result = n.InnerText.Trim();
            }
            return returnResult;
        }

        public bool TryGetNetType(out string result)
        {
            bool returnResult;

            var n = this.element.SelectSingleNode("NetType");
            // The value must parse as an integer but is returned as the trimmed text. For example,
            // " 2 " gives "2", while "2a" gives false and null. The parsed number itself is
            // discarded.
            if (n == null || string.IsNullOrWhiteSpace(n.InnerText) || !int.TryParse(n.InnerText.Trim(), out int x))
            {
                returnResult = false;
                result = null;
            }
            else
            {
                result = n.InnerText.Trim();
                returnResult = true;
            }
            return returnResult;
        }

        public bool TryGetServerName(out string serverName)
        {
            bool result;

            var n = this.element.SelectSingleNode("ServerName");
            if (n == null || string.IsNullOrWhiteSpace(n.InnerText))
            {
                result = false;
                serverName = null;
            }
            else
            {
                result = true;
                serverName = n.InnerText.Trim();
            }
            return result;
        }

        public bool TryGetServerPort(out string result)
        {
            bool returnResult;

            // The port stays a string and is not checked for being numeric. ModulCore.ServerUrl
            // compares it with the text "8080".
            var n = this.element.SelectSingleNode("ServerPort");
            if (n == null || string.IsNullOrWhiteSpace(n.InnerText))
            {
                result = null;
                returnResult = false;
            }
            else
            {
                result = n.InnerText.Trim();
                returnResult = true;
            }
            return returnResult;
        }

        private bool TryGetServerVersion(string serverModulProductCode, out Version serverVersion)
        {
            var xpath = String.Format("aisDb/deploy/product[@productCode='{0}']/s[@pc='{0}']/@pv", serverModulProductCode);
            var n = this.element.SelectSingleNode(xpath);
            bool result;
            if (n == null || string.IsNullOrWhiteSpace(n.InnerText))
            {
                serverVersion = null;
                result = false;
            }
            else
            {
                result = Version.TryParse(n.InnerText, out serverVersion);
            }
            return result;
        }
    }
}
