namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    /// <summary>
    /// CachedFileName keys are composed from file name parts.
    /// </summary>
    public enum KeyNameFormatType
    {
        /// <summary>
        /// Nevyplnene, nezformatovany kluc
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Nezformatovany kluc
        /// Docasne expected zvalenych udajov, namiesto MachineID je doplinene s datumom
        /// </summary>
        Unformated = 1,

        /// <summary>
        /// Kluc skladany zo <see cref="FileNamePartType"/>
        /// </summary>
        CachedFileName = 2
    }
}
