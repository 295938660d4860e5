using System.Collections.Generic;

namespace valvivex.update
{
    /// <summary>
    /// Information about a AMIUp package
    /// </summary>
    public interface IAmiupInfo
    {
        /// <summary>
        /// ComponentId for a msi component in MDi.
        /// </summary>
        string ComponentId { get; }

        /// <summary>
        /// Used as a parameter to specify whether or not to download the MSI with the update. Can be either Y or N.
        /// </summary>
        string MisMsiInstall { get; }

        /// <summary>
        /// Used to specify whether or not the prerequisites of the msi should be installed.
        /// </summary>
        string MisPrerequeusites { get; }

        /// <summary>
        /// collection of nested ComponentId
        /// </summary>
        IEnumerable<IAmiupInfo> NestedMsiPackage { get; }
    }
}
