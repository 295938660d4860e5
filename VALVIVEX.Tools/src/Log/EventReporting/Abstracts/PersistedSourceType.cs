namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    /// <summary>
    /// Zero means unset; keep the values stable.
    /// </summary>
    public enum PersistedSourceType
    {
        /// <summary>
        /// Nevyplnene
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// VALVIVEXServerSpy
        /// </summary>
        ValvivexServerSpyInfoDetail = 1
    }
}
