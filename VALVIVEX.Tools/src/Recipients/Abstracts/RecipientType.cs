namespace VALVIVEX.Tools.Recipients.Abstracts
{
    /// <summary>
    /// Zero means unset; DialogMisHttps is 2.
    /// </summary>
    public enum RecipientType
    {
        /// <summary>
        /// Nevyplnene
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Default
        /// </summary>
        Default = 1,

        /// <summary>
        /// Dialog MIS
        /// </summary>
        DialogMisHttps = 2
    }
}
