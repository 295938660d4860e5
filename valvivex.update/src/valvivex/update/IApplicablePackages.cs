using System.Collections.Generic;

namespace valvivex.update
{
    /// <summary>
    /// Represents a repository of ScanPackageInfo
    /// </summary>
    public interface IApplicablePackages
    {
        /// <summary>
        /// Extracts all applicable packages from the (product code, (IInstallInfo, HotfixLevel) pair
        /// passed.
        /// </summary>
        /// <param name="availablePackages">Packages specified by the deploy xml.</param>
        /// <param name="instPackages">Packages installed, indexed by product code.</param>
        /// <param name="rejectPackages">Which packages in list available packages were not applicable and why?</param>
        /// <param name="serverversion">Current version on the server</param>
        /// <param name="canIApplyServerUpdate">If true, apply the server package.</param>
        /// <param name="downgrade">To indicate whether to upgrade or downgrade</param>
        /// <returns>Collection of Upgrade Information.</returns>
        ICollection<IInstallInfo> FindAllApplicablePackages(ICollection<IInstallInfo> availablePackages, Dictionary<string, IInstalledInfoEx> instPackages, out Dictionary<IInstallInfo, string> rejectPackages, string serverversion, bool canIApplyServerUpdate, bool downgrade);

        /// <summary>
        /// Extracts all applicable packages from the (product code, (IInstallInfo, HotfixLevel) pair
        /// passed using multiple upgrade streams.
        /// </summary>
        ICollection<IInstallInfo> FindAllApplicablePackages(ICollection<IInstallInfo> availablePackages, Dictionary<string, IInstalledInfoEx> instPackages, out Dictionary<IInstallInfo, string> rejectPackages, string serverversion, bool canIApplyServerUpdate, string upgradeStrategy);

        /// <summary>
        /// Utility Method for FindAllApplicablePackages to fetch the deploy xml and populate installedPackages.
        /// </summary>
        /// <param name="downgrade">To indicate whether to upgrade or downgrade</param>
        /// <returns>Collection of applicable packages.</returns>
        ICollection<IInstallInfo> GetApplicablePackages(string productCode, string deployXmlPath, string dialogupPath, string userId, string password, string serverversion, string url, string nettype, bool downgrade);

        /// <summary>
        /// Utility Method for FindAllApplicablePackages to fetch the deploy xml and populate installedPackages using multiple upgrade streams.
        /// </summary>
        ICollection<IInstallInfo> GetApplicablePackages(string productCode, string deployXmlPath, string dialogupPath, string userId, string password, string serverversion, string url, string nettype, string upgradeStrategy);

    }
}
