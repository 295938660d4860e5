/*
 * Same GetUpdatesFromApplicationServer parameters as IUpgradeTool, plus optional viewDialog,
 * default true, and Hfx2Install, default null.
 */
namespace valvivex.update
{
    public interface IUpgradeToolTest
    {
        bool GetUpdatesFromApplicationServer(string productCode, string deployXmlPath, string dialogupPath, string serverversion, string logFileName, string msiParameters, string restartApplication, string uilevel, string nettype, string reportfilePath, bool downgrade, bool viewDialog = true, Hfx2Install hfx2Install = null);
    }
}
