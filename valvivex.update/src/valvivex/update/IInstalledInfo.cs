using System;

namespace valvivex.update
{
    /// <summary>
    /// Represents a package already installed.
    /// </summary>
    public interface IInstalledInfo
    {
        /// <summary>
        /// Last lastSaveDate when AMI is started or exited.
        /// </summary>
        string LastSaveDateString { get; set; }

        /// <summary>
        /// Gets Name of package.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// ProductCode of MSI.
        /// </summary>
        string ProductCode { get; }

        /// <summary>
        /// Revision number which represents discrimiate for Hotfix or Update levels.
        /// </summary>
        string Revision { get; }
        /// <summary>
        /// product version number.
        /// </summary>
        string Version { get; }
    }
}
