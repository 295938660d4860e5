/*
 * Upgrade contract: check applicability, build upgrade XML from a web XML element, install it, and
 * expose credentials.
 */
namespace valvivex.update
{
    public interface IMedicalNetUpgrade
    {
        bool CanApplyUpgrade();
        System.Xml.XmlElement GetMedicalNetUpgradeXml(System.Xml.XmlElement webXml);
        bool InstallUpgrade(System.Xml.XmlElement upgradeXml);
        string GetPassword();
        string GetUserId();
    }
}
