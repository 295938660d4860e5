namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    /// <summary>
    /// Zero means unset.
    /// </summary>
    public enum UnifiedLogType
    {
        /// <summary>
        /// Nevyplnene
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// <see cref="IUnifiedLog"/>
        /// </summary>
        UnifiedLog = 1
    }
}
