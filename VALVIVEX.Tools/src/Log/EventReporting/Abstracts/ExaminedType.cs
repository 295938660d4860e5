namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    /// <summary>
    /// The numbers may be stored or sent, so keep each existing value.
    /// </summary>
    public enum ExaminedType
    {
        /// <summary>
        /// Nevyplnene
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Defaultna hodnota pre Eligiu
        /// </summary>
        Default = 1,

        /// <summary>
        /// Hodnota pre Eligiu Injector
        /// </summary>
        Injector = 2,

        /// <summary>
        /// Hodnota pre Eligiu Log
        /// </summary>
        Log = 3
    }
}
