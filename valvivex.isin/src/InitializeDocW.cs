/*
 * Gives read-only access to the initialization XML element, covering the AIS database id, the
 * manifest, the network type, the server address and the AIS type and URL. Each property calls a
 * TryGet method that selects a child of the wrapped element by XPath and trims its text. AisDbid,
 * Manifest, NetType, AisType and AisUrl throw ArgumentException when their value is missing.
 * ServerName and ServerPort only log and return null. Nothing is cached: every access re-reads the
 * XML, so changes to the element are seen immediately.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.isin.logger;

namespace valvivex.isin
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class InitializeDocW : IServerIDInitializeDoc
    {
        /// <summary>
        /// The element is stored as given. A null element makes every lookup throw
        /// NullReferenceException.
        /// </summary>
        XmlElement element { get; set; }

        public InitializeDocW(XmlElement initializeDoc)
        {
            element = initializeDoc;
        }

        /// <summary>
        /// Throws when AisDbid is missing, blank or not a GUID.
        /// </summary>
        public Guid AisDbid
        {
            get
            {
                if (TryGetAisDbid(out var aisDbid))
                {
                    return aisDbid;
                }

                throw new ArgumentException("V initializeDoc není uveden AisDbid nebo je špatně naformátovaný");
            }
        }

        /// <summary>
        /// The manifest is the aisDb child element itself, which also holds aisType and aisUrl.
        /// </summary>
        public XmlElement Manifest =>
            element.SelectSingleNode("aisDb") as XmlElement ??
            throw new ArgumentException("V initializeDoc není uveden Manifest, tedy element aisDb");


        public string NetType
        {
            get
            {
                if (TryGetNetType(out var netType))
                {
                    return netType;
                }

                throw new ArgumentException("V initializeDoc není uveden NetType nebo je špatně naformátovaný");
            }
        }

        /// <summary>
        /// A missing name is only logged, and the getter returns null.
        /// </summary>
        public string ServerName
        {
            get
            {
                if (!TryGetServerName(out var serverName))
                    Logger.Info("V initializeDoc není uveden ServerName nebo je špatně naformátovaný");

                return serverName;
            }
        }

        public string ServerPort
        {
            get
            {
                if (!TryGetServerPort(out var serverPort))
                    Logger.Info("V initializeDoc není uveden ServerPort nebo je špatně naformátovaný");
                return serverPort;
            }
        }

        public string AisType
        {
            get
            {
                if (TryGetAisType(out var aisType)) return aisType;
                throw new ArgumentException("V initializeDoc není uveden AisType");
            }
        }

        public string AisUrl
        {
            get
            {
                if (TryGetAisUrl(out var aisUrl)) return aisUrl;
                throw new ArgumentException("V initializeDoc není uveden AisUrl");
            }
        }

        /// <summary>
        /// Reads AisDbid, NetType and Manifest, so it throws whenever one of those is missing. The
        /// Manifest part prints the element's type name rather than its XML.
        /// </summary>
        public override string ToString() =>
            // naplneni informacni retezec
            $@"InitializeDocW|{AisDbid}|{NetType}|{ServerName}|{ServerPort}|{Manifest}";

        /// <summary>
        /// The text is trimmed before parsing, so a GUID padded with whitespace or newlines is
        /// accepted. Any failure returns false with Guid.Empty.
        /// </summary>
        public bool TryGetAisDbid(out Guid aisDbId)
        {
            var ret = true;
            // The XPath is relative to the wrapped element and case-sensitive, so a child named
            // "aisdbid" is not found.
            var aisDbIdNode = element.SelectSingleNode("AisDbid");
            if (aisDbIdNode == null || String.IsNullOrWhiteSpace(aisDbIdNode.InnerText) ||
                !Guid.TryParse(aisDbIdNode.InnerText.Trim(), out aisDbId))
            {
                ret = false;
                aisDbId = Guid.Empty;
            }
            return ret;
        }

        public bool TryGetDentistConnectionString(out string result)
        {
            bool ret;
            var node = element.SelectSingleNode("DentistConnectionString");
            if (node == null || String.IsNullOrWhiteSpace(node.InnerText))
            {
                result = null;
                ret = false;
            }
            else
            {
                result = node.InnerText.Trim();
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Unlike AisDbid, the text is passed to Guid.TryParse without Trim.
        /// </summary>
        public bool TryGetDentistGuidZZ(out Guid result)
        {
            bool ret;
            var node = element.SelectSingleNode("DentistGuidZZ");
            if (node == null || String.IsNullOrWhiteSpace(node.InnerText))
            {
                result = Guid.Empty;
                ret = false;
            }
            else
            {
                ret = Guid.TryParse(node.InnerText, out result);
            }
            return ret;
        }

        public bool TryGetAisType(out string result)
        {
            var ret = true;
            // Reads the nested path aisDb/aisType, as in <aisDb><aisType>…</aisType></aisDb>. On a
            // miss it returns string.Empty rather than null.
            var typeNode = element.SelectSingleNode("aisDb/aisType");
            if (typeNode == null || String.IsNullOrWhiteSpace(typeNode.InnerText))
            {
                ret = false;
                result = string.Empty;
            }
            else
            {
                result = typeNode.InnerText.Trim();
            }

            return ret;
        }

        public bool TryGetAisUrl(out string result)
        {
            var ret = true;
            // Same lookup as for aisType but under aisDb/aisUrl. A miss returns string.Empty and
            // false.
            var typeNode = element.SelectSingleNode("aisDb/aisUrl");
            if (typeNode == null || String.IsNullOrWhiteSpace(typeNode.InnerText))
            {
                ret = false;
                result = string.Empty;
            }
            else
            {
                result = typeNode.InnerText.Trim();
            }

            return ret;
        }

        public bool TryGetNetType(out string result)
        {
            bool ret;

            var typeNode = element.SelectSingleNode("NetType");
            // The value must parse as an Int32, yet it is returned as the trimmed string. For
            // example, " 2 " gives "2" and "abc" gives false with null.
            if (typeNode == null || String.IsNullOrWhiteSpace(typeNode.InnerText) || !Int32.TryParse(typeNode.InnerText.Trim(), out var netype))
            {
                ret = false;
                result = null;
            }
            else
            {
                result = typeNode.InnerText.Trim();
                ret = true;
            }

            return ret;
        }

        public bool TryGetServerName(out string serverName)
        {
            bool ret;
            var serverNameNode = element.SelectSingleNode("ServerName");
            if (serverNameNode == null || String.IsNullOrWhiteSpace(serverNameNode.InnerText))
            {
                ret = false;
                serverName = null;
            }
            else
            {
                ret = true;
                serverName = serverNameNode.InnerText.Trim();
            }
            return ret;
        }

        public bool TryGetServerPort(out string result)
        {
            bool ret;
            var serverPortNode = element.SelectSingleNode("ServerPort");
            // The port text is not checked to be numeric. Any non-blank value such as "abc" is
            // returned trimmed.
            if (serverPortNode == null || String.IsNullOrWhiteSpace(serverPortNode.InnerText))
            {
                result = null;
                ret = false;
            }
            else
            {
                result = serverPortNode.InnerText.Trim();
                ret = true;
            }
            return ret;
        }
    }
}
