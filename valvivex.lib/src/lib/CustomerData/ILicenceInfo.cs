using System.ComponentModel;

namespace valvivex.lib.CustomerData
{
    /// <summary>
    /// Only CustomerID can be set; the other values come from licence initialisation and are
    /// read-only.
    /// </summary>
    public interface ILicenceInfo
    {
        /// <summary>
        /// Corporate SAP ID
        /// </summary>
        [Description("Corporate SAP ID")]
        string CustomerID { get; set; }

        /// <summary>
        /// SerialNumber
        /// </summary>
        [Description("SerialNumber")]
        string Serial { get; }

        /// <summary>
        /// SerialKey
        /// </summary>
        [Description("SerialKey")]
        string Licence { get; }

        /// <summary>
        /// Lsm licence
        /// </summary>
        [Description("Lsm licence")]
        string LsmClid { get; }
    }
}
