using System;
using System.Collections.Generic;

namespace valvivex.update
{
    /// <summary>
    /// Represents a package to install
    /// </summary>
    public interface IInstallInfo : IInstalledInfo
    {
        /// <summary>
        /// the changes in inner xml inside the package.
        /// </summary>
        string ChangesInnerXml { get; set; }

        /// <summary>
        /// package level Description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// I or H: Based on this information the package would to merged with HL actions or installed.
        /// If the type is I it would be installed using standard install action.
        /// if the type is H it needs to be merged with Hotix actions and installed.
        /// </summary>
        InstallType InstallType { get; }

        /// <summary>
        /// Location of the package.
        /// </summary>
        System.Uri Location { get; }

        /// <summary>
        /// Attribute MinHLDTStamp in PackageInfo class
        /// </summary>
        string MinHotfixDateString { get; }

        /// <summary>
        /// Gets the minimum package date for update.
        /// </summary>
        string MinProductDateString { get; }

        /// <summary>
        /// used as a parameter to specify whether or not to download the MSI with the update. Can be either Y or N
        /// </summary>
        string MisMsiInstall { get; }

        /// <summary>
        /// used to specify whether or not the prerequisites of the msi should be installed.
        /// </summary>
        string MisPrerequeusites { get; }

        /// <summary>
        /// collection of nested msi packages
        /// </summary>
        IEnumerable<IAmiupInfo> NestedMsiPackage { get; }

        /// <summary>
        /// To represent the attribute for "RequiredServerVersion"
        /// </summary>
        string RequiredServerVersion { get; }

        /// <summary>
        /// Gets the info about the server version this package can be applied to.
        /// </summary>
        string ServerVersion { get; }

        /// <summary>
        /// To represent the size of the packages.
        /// </summary>
        long Size { get; }

        /// <summary>
        /// UpgradeCode for installing the msi.
        /// </summary>
        string UpgradeCode { get; }
    }
}
