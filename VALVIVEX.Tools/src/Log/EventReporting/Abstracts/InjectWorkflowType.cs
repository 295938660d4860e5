namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    /// <summary>
    /// With WithoutPersist the event is only sent; nothing new is generated and nothing is
    /// persisted.
    /// </summary>
    public enum InjectWorkflowType
    {
        /// <summary>
        /// Nevyplnene
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Defaultne, udalost sa vygeneruje, persistuje a posle
        /// </summary>
        Default = 1,

        /// <summary>
        /// Udalost sa spracuje, ale <b>negeneruje sa nove a neperzistuje</b>,
        /// iba sa posle do systemu
        /// </summary>
        WithoutPersist = 2
    }
}
