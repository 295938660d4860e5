using System;

namespace valvivex.update
{
    /// <summary>
    /// I or H: Based on this information the package would to merged with HL actions or installed.
    /// If the type is I it would be installed using standard install action.if the type is H it needs to be merged with Hotix actions and installed.
    /// </summary>
    public enum InstallType
    {
        /// <summary>
        /// Denotes to Install Type
        /// </summary>
        I,

        /// <summary>
        /// Denotes to Hotfixlevel Type
        /// </summary>
        H
    }
}
