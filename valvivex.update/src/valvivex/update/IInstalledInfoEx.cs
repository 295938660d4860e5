using System;

namespace valvivex.update
{
    /// <summary>
    /// Represents a package Installed.
    /// </summary>
    public interface IInstalledInfoEx : IInstalledInfo
    {
        /// <summary>
        /// installed data of package.
        /// </summary>
        DateTime InstalledDate { get; }
    }
}
