/*
 * Turns an update-description XML element received from a server into a read-only record that
 * implements IInstallInfo and IInstalledInfo. Only the constructor fills the fields. It reads text
 * nodes, mostly under summaryInfo, and reads the file location, size and exe name from direct
 * children of the element. Missing nodes leave their fields null, or leave InstallType at its
 * default. Location, Size and NestedMsiPackage convert the stored raw values on every read, so
 * malformed data fails in the getter rather than during construction. Only ChangesInnerXml and
 * LastSaveDateString can be changed after the object is built.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace valvivex.update
{
    /// <summary>
    /// reprezentuje informace o aktualizaci získané ze serveru.
    /// </summary>
    public class WebHotfixInfo : IInstallInfo, IInstalledInfo
    {
        #region Properties
        /// <summary>
        /// Holds the inner markup of summaryInfo/changesXml rather than its text, so nested
        /// elements stay as XML; it is null when that element is absent.
        /// </summary>
        public string ChangesInnerXml
        {
            get { return changesinnerxmll; }
            set { changesinnerxmll = value; }
        }

        /// <summary>
        /// čitelný popis
        /// </summary>
        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// Název spustitelného souboru, pokud je instalace pomocí exe souboru
        /// </summary>
        public string HotfixExeFullFileName
        {
            get { return hotfixexefullfilename; }
        }

        /// <summary>
        /// informuje o tom. resí jestli je instalace msi nebo amiup
        /// </summary>
        public InstallType InstallType
        {
            get { return installtype; }
        }

        /// <summary>
        /// datum posledního uložení aktualizace do web zdroje ve formátu yyyy.MM.dd HH:mm:ss
        /// </summary>
        public string LastSaveDateString
        {
            get { return lastsavedatestring; }
            set { lastsavedatestring = value; }
        }

        /// <summary>
        /// location aktualizace ve web zdroji
        /// </summary>
        public Uri Location
        {
            get
            {
                // The Uri is rebuilt on every read from the stored hotfixFullFileName string, so a
                // relative or malformed value makes the Uri constructor throw here, not in the
                // object's constructor.
                if (url == null)
                    return null;
                return new Uri(url);
            }
        }


        /// <summary>
        /// minimální datum instalace aktualizace ve formátu yyyy-MM-dd
        /// </summary>
        public string MinHotfixDateString
        {
            get { return minhotfixstring; }
        }

        /// <summary>
        /// minimální datum produktu ve formátu yyyy-MM-dd
        /// </summary>
        public string MinProductDateString
        {
            get { return minproductdatestring; }
        }

        /// <summary>
        /// maska pro instalaci x86 nebo x64
        /// </summary>
        public string MisMsiInstall
        {
            get { return misinstall; }
        }

        /// <summary>
        /// maska projestli aktualizace vyžaduje pouze čistou nebo veškeré inslace
        /// </summary>
        public string MisPrerequeusites
        {
            get { return misprerequeusites; }
        }

        /// <summary>
        /// název instalace
        /// </summary>
        public string Name
        {
            // Returns an empty string instead of null, so callers never get null; the generated
            // description then reads "Aktualizace jménem " with nothing after it.
            get { return name ?? string.Empty; }
        }

        /// <summary>
        /// vnitřní MSI balíček 
        /// </summary>
        public IEnumerable<IAmiupInfo> NestedMsiPackage
        {
            get
            {
                // Returns null rather than an empty list when no nested amiupInfo element was
                // found, so callers must check before enumerating; otherwise each read builds a
                // new single-item list and a new AmiupInfo.
                List<IAmiupInfo> result = null;
                if (nestedmsielement != null)
                {
                    AmiupInfo amiup = new AmiupInfo(nestedmsielement);
                    result = new List<IAmiupInfo>();
                    result.Add(amiup);
                }
                return result;
            }
        }

        /// <summary>
        /// kód s kterým se instaluje. Pokud je Install type I pak hledá msi s těmito kódy a pokud neexistují tak je vytvoří.
        /// </summary>
        public string ProductCode
        {
            get { return productcode; }
        }

        /// <summary>
        /// požadovaná verze server../valvivex.data serveru na serveru bude spuštěno po instalaci aktualizace
        /// </summary>
        public string RequiredServerVersion
        {
            get { return requiredserverversion; }
        }

        /// <summary>
        /// Text of summaryInfo/revision, or null when that node is missing or empty.
        /// </summary>
        public string Revision
        {
            get { return revision; }
        }

        /// <summary>
        /// verze server... serverového balíčku
        /// </summary>
        public string ServerVersion
        {
            get { return serverversion; }
        }

        /// <summary>
        /// velikost aktualizace v bajtech prečteno z web zdroje
        /// </summary>
        public long Size
        {
            get
            {
                // The size is kept as raw text and parsed on each read: a missing hotfixSize gives
                // 0, "1048576" gives 1048576, and text such as "1.5" makes XmlConvert.ToInt64
                // throw.
                long result = 0;
                if (size != null)
                    result = XmlConvert.ToInt64(size);
                return result;
            }
        }

        /// <summary>
        /// jiný kód instalace, který lze také aktualizovat
        /// </summary>
        public string UpgradeCode
        {
            get { return upgradeCode; }
        }

        /// <summary>
        /// verze balíčku
        /// </summary>
        public string Version
        {
            get { return version; }
        }
        #endregion

        #region Private fields
        private string changesinnerxmll;
        private string description;
        private string hotfixexefullfilename;
        private InstallType installtype;
        private string lastsavedatestring;
        private string minhotfixstring;
        private string minproductdatestring;
        private string misinstall;
        private string misprerequeusites;
        private string name;
        private XmlElement nestedmsielement;
        private string productcode;
        private string requiredserverversion;
        private string revision;
        private string serverversion;
        /// <summary>
        /// Kept as unparsed text; the Size getter converts it.
        /// </summary>
        private string size;
        private string upgradeCode;
        /// <summary>
        /// Raw hotfixFullFileName text; the Location getter turns it into a Uri.
        /// </summary>
        private string url;
        private string version;
        /// <summary>
        /// Fallback names for known product codes, filled per instance at the start of the
        /// constructor and used only to pick the description.
        /// </summary>
        private Dictionary<string, string> productCodeNames = new Dictionary<string, string>();
        #endregion
        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="hotfixInfoElement">element s .valvivex.hotfixInfo souborem</param>
        public WebHotfixInfo(XmlElement hotfixInfoElement)
        {
            // The table is filled before any parsing because the description step below looks up
            // productcode in it; keys use the dictionary's default case-sensitive comparison, so a
            // code differing only in letter case is not found.
            productCodeNames.Add("{8FE2C676-72E8-4024-9066-710FE32112E8}","VALVIVEX SERVER");//valvivex server
            productCodeNames.Add("{0726B7A2-A8F4-4BE1-A086-A93E9A5BA5BC}","MEDICAL NET");//medicalnet
            productCodeNames.Add("{CF314AF7-682B-4C77-B164-6FB0080D2726}","Ebooking serverová část");//ebooking
            productCodeNames.Add("{3850A53F-8A0E-45E1-9F11-D801237D3694}","Elektronická komunikace");//elko
            // The text() step selects the element's first text child, so an element that is
            // present but empty gives null here, and the field stays null just as if the element
            // were missing.
            XmlNode misInstallnode = hotfixInfoElement.SelectSingleNode("summaryInfo/misMsiInstall/text()");
            if (misInstallnode != null)
                this.misinstall = misInstallnode.Value;
            XmlNode upgradeCodenode = hotfixInfoElement.SelectSingleNode("summaryInfo/upgradeCode/text()");
            if (upgradeCodenode != null)
                this.upgradeCode = upgradeCodenode.Value;
            XmlNode minHotfixDatenode = hotfixInfoElement.SelectSingleNode("summaryInfo/minHotfixDate/text()");
            if (minHotfixDatenode != null)
                this.minhotfixstring = minHotfixDatenode.Value;
            XmlNode misPrerequeusitesnode = hotfixInfoElement.SelectSingleNode("summaryInfo/misPrerequeusites/text()");
            if (misPrerequeusitesnode != null)
                this.misprerequeusites = misPrerequeusitesnode.Value;
            XmlNode minProductDatenode = hotfixInfoElement.SelectSingleNode("summaryInfo/minProductDate/text()");
            if (minProductDatenode != null)
                this.minproductdatestring = minProductDatenode.Value;
            // Has no text() step because the whole element is needed: InnerXml keeps any child
            // markup.
            XmlNode changesXmlnode = hotfixInfoElement.SelectSingleNode("summaryInfo/changesXml");
            if (changesXmlnode != null)
                this.changesinnerxmll = changesXmlnode.InnerXml;
            XmlNode hotfixNameNode = hotfixInfoElement.SelectSingleNode("summaryInfo/hotfixName/text()");
            if (hotfixNameNode != null)
                this.name = hotfixNameNode.Value;
            // The product code must be read before the description is chosen, since the second
            // fallback below depends on it.
            XmlNode productCodeNode = hotfixInfoElement.SelectSingleNode("summaryInfo/productCode/text()");
            if (productCodeNode != null)
                this.productcode = productCodeNode.Value;
            XmlNode hotfixDescriptionNode = hotfixInfoElement.SelectSingleNode("summaryInfo/hotfixDescription/text()");
            // The description is chosen in order: explicit hotfixDescription text, then the table
            // name for a known productCode, then a generated text; e.g. with no description, an
            // unlisted code and hotfixName "X", it becomes "Aktualizace jménem X".
            if (hotfixDescriptionNode != null && hotfixDescriptionNode.InnerText != null)
            {
                this.description = hotfixDescriptionNode.InnerText;
            }
            else if(productcode != null && productCodeNames.ContainsKey(productcode))
            {
                this.description = productCodeNames[productcode];
            }
            else
            {
                // Uses the Name property, not the field, so a missing hotfixName gives an empty
                // name instead of a null argument.
                this.description = String.Format("Aktualizace jménem {0}", this.Name);
            }
            XmlNode revisionNode = hotfixInfoElement.SelectSingleNode("summaryInfo/revision/text()");
            if (revisionNode != null)
                this.revision = revisionNode.Value;
            XmlNode lastSaveDateStringNode =
                hotfixInfoElement.SelectSingleNode("summaryInfo/lastSaveDateString/text()");
            if (lastSaveDateStringNode != null)
                this.lastsavedatestring = lastSaveDateStringNode.Value;
            // Both candidates are read first because productVersion takes precedence;
            // hotfixVersion is used only when productVersion is absent, and version stays null if
            // neither exists.
            XmlNode productVersionNode = hotfixInfoElement.SelectSingleNode("summaryInfo/productVersion/text()");
            XmlNode hotfixVersionNode = hotfixInfoElement.SelectSingleNode("summaryInfo/hotfixVersion/text()");
            if (productVersionNode != null)
                this.version = productVersionNode.Value;
            else if (hotfixVersionNode != null)
                this.version = hotfixVersionNode.Value;
            XmlNode requiredServerVersionNode = hotfixInfoElement.SelectSingleNode("summaryInfo/requiredServerVersion/text()");
            if (requiredServerVersionNode != null)
                this.requiredserverversion = requiredServerVersionNode.Value;
            XmlNode serverVersionNode = hotfixInfoElement.SelectSingleNode("summaryInfo/serverVersion/text()");
            if (serverVersionNode != null)
                this.serverversion = serverVersionNode.Value;
            // Location, size and the exe name sit directly under the passed element, not under
            // summaryInfo, unlike all the other values.
            XmlNode localtionNode = hotfixInfoElement.SelectSingleNode("hotfixFullFileName/text()");
            if (localtionNode != null)
                this.url = localtionNode.Value;
            XmlNode sizeNode = hotfixInfoElement.SelectSingleNode("hotfixSize/text()");
            if (sizeNode != null)
                this.size = sizeNode.Value;
            XmlNode installTypenode = hotfixInfoElement.SelectSingleNode("summaryInfo/installType/text()");
            if (installTypenode != null)
            {
                // The comparison ignores case, so "h" or "H" gives InstallType.H, while any other
                // text, including empty, gives InstallType.I; without an installType node the
                // field keeps the enum's default value.
                if (installTypenode.Value.ToLower() == "h")
                {
                    this.installtype = InstallType.H;
                }
                else//default I
                {
                    this.installtype = InstallType.I;
                }
            }
            XmlNode hotfixExeFullFileNamenode = hotfixInfoElement.SelectSingleNode("hotfixExeFullFileName/text()");
             if (hotfixExeFullFileNamenode != null)
                this.hotfixexefullfilename = hotfixExeFullFileNamenode.Value;
            // The path ends at an element, so the cast only ever sees an element or null; the
            // element reference is stored and wrapped in an AmiupInfo only when NestedMsiPackage
            // is read.
            nestedmsielement = (XmlElement)hotfixInfoElement.SelectSingleNode("summaryInfo/nestedMsiPackage/amiupInfo");
        }
    }
}
