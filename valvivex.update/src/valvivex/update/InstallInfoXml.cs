/*
 * Writes install and installed information as attributes on XML elements. The helpers are layered:
 * WebHotfixInfoToXml adds the executable name and calls IInstallInfoWithChangesToXml. That adds a
 * changes child and calls IInstallInfoToXml, which writes the package attributes and ends with
 * IInstalledInfoToXml for the shared identity attributes. ToXml picks the element name and the
 * entry point from the object's runtime type.
 */
using System.Xml;
using System;

namespace valvivex.update
{
	public class InstallInfoXml
	{
        public static void IInstalledInfoExToXml(XmlElement element, IInstalledInfoEx installedInfoEx)
        {
            element.SetAttribute("installedDate", XmlConvert.ToString(installedInfoEx.InstalledDate));
            IInstalledInfoToXml(element, installedInfoEx);
        }

        public static void IInstalledInfoToXml(XmlElement element, IInstalledInfo installInfo)
        {
            element.SetAttribute("lastSaveDateString", installInfo.LastSaveDateString);
            element.SetAttribute("name", installInfo.Name);
            element.SetAttribute("productCode", installInfo.ProductCode);
            element.SetAttribute("revision", installInfo.Revision);
            element.SetAttribute("version", installInfo.Version);
        }

        public static void IInstallInfoToXml(XmlElement element, IInstallInfo hotfixInfo)
        {
            // size is written both as the raw byte count and as rounded text. For example, 1536
            // bytes becomes "1.5 kB" and 3145728 bytes becomes "3 MB".
            element.SetAttribute("size", XmlConvert.ToString(hotfixInfo.Size));
            element.SetAttribute("sizeHumanReadable", getHumanReadableSize(hotfixInfo.Size));
            // The minimum-date attributes are written only for hotfixes, and MinHotfixDateString
            // only when it is set.
            if (hotfixInfo.InstallType.ToString().ToLower() == "h")
            {
                element.SetAttribute("minProductDateString", hotfixInfo.MinProductDateString);
                if (hotfixInfo.MinHotfixDateString != null)
                {

                    element.SetAttribute("MinHotfixDateString", hotfixInfo.MinHotfixDateString);
                }

            }
            element.SetAttribute("misMsiInstall", hotfixInfo.MisMsiInstall);
            if (hotfixInfo.MisPrerequeusites != null)
            {

                element.SetAttribute("misPrerequeusites", hotfixInfo.MisPrerequeusites);
            }
            element.SetAttribute("upgradeCode", hotfixInfo.UpgradeCode);

            if (hotfixInfo is FileMxxPackageInfo)
            {
                element.SetAttribute("location", hotfixInfo.Location.OriginalString);
            }
            else
            {

                element.SetAttribute("location", hotfixInfo.Location.AbsoluteUri);
            }
            element.SetAttribute("requiredServerVersion", hotfixInfo.RequiredServerVersion);
            if (hotfixInfo.ServerVersion != null)
            {

                element.SetAttribute("serverVersion", hotfixInfo.ServerVersion);
            }

            element.SetAttribute("description", hotfixInfo.Description);
            element.SetAttribute("neededRights", AmiupLib.getNeededPackageRights(hotfixInfo));
            // The shared identity attributes are written last, after the package-specific ones.
            IInstalledInfoToXml(element, hotfixInfo);
        }


        public static void IInstallInfoWithChangesToXml(XmlElement element, IInstallInfo installInfo)
        {
            if (installInfo.ChangesInnerXml != null)
            {
                // The changes child is created in the element's own document so it can be appended
                // there. Assigning InnerXml parses the stored markup and throws if it is not
                // well-formed.
                XmlElement xhi = element.OwnerDocument.CreateElement("changes");
                xhi.InnerXml = installInfo.ChangesInnerXml;
                element.AppendChild(xhi);
            }
            IInstallInfoToXml(element, installInfo);
        }


        public static XmlElement ToXml(IInstalledInfo info, XmlDocument doc)
        {
            XmlElement infoElement;
            // The order of the checks matters. WebHotfixInfo is also an IInstallInfo, so testing
            // IInstallInfo first would drop its changes and executable name. Anything that is an
            // IInstallInfo becomes hotfixInfo, even if it also implements IInstalledInfoEx.
            if (info is WebHotfixInfo)
            {
                infoElement = doc.CreateElement("hotfixInfo");
                InstallInfoXml.WebHotfixInfoToXml(infoElement, (WebHotfixInfo)info);
            }
            else if (info is IInstallInfo)
            {
                infoElement = doc.CreateElement("hotfixInfo");
                InstallInfoXml.IInstallInfoToXml(infoElement, (IInstallInfo)info);
            }
            else if (info is IInstalledInfoEx)
            {
                infoElement = doc.CreateElement("installedInfoEx");
                InstallInfoXml.IInstalledInfoExToXml(infoElement, (IInstalledInfoEx)info);
            }
            else
            {
                infoElement = doc.CreateElement("installedInfo");
                InstallInfoXml.IInstalledInfoToXml(infoElement, info);
            }
            return infoElement;
        }




        public static void WebHotfixInfoToXml(XmlElement element, WebHotfixInfo hotfixInfo)
        {
            if (hotfixInfo.HotfixExeFullFileName != null)
            {
                element.SetAttribute("hotfixExeFullFileName", hotfixInfo.HotfixExeFullFileName);
            }
            IInstallInfoWithChangesToXml(element, hotfixInfo);
        }

        private static string getHumanReadableSize(long size)
        {
            string retValue;
            // The thresholds are strict: exactly 1024 bytes falls into the last branch, and
            // exactly 1 MiB is shown in kB.
            if (size > 1024 * 1024 * 1024)
            {
                retValue = string.Format("{0:#.##} GB", (size / (1024.0 * 1024 * 1024)));
            }
            else if (size > 1024 * 1024)
            {
                retValue = string.Format("{0:#.##} MB", (size / (1024.0 * 1024)));
            }
            else if (size > 1024)
            {
                retValue = string.Format("{0:#.##} kB", (size / 1024.0));
            }
            else
            {
                retValue = string.Format("{0:#.##} kB", size);
            }
            return retValue;
        }
	}
}
