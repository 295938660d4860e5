using System.Xml;
using VALVIVEX.Tools.raldezo;

namespace valvivex.eRecept
{
    /// <summary>
    /// The initialise document of the module: the shared wrapper of VALVIVEX.Tools, set from the
    /// element the host hands in, plus the name of the deploy server.
    /// </summary>
    class InitializeDocW : InitializeDocWrapper
    {
        public InitializeDocW(XmlElement initializeDoc)
        {
            SetInitializeDoc(initializeDoc);
        }

        /// <summary>
        /// The DeployServerName element, or null when the document has none.
        /// </summary>
        public string DeployServerName
        {
            get
            {
                XmlNode node = InitializeDoc.SelectSingleNode("DeployServerName");
                return node == null || string.IsNullOrWhiteSpace(node.InnerText) ? null : node.InnerText.Trim();
            }
        }
    }
}
