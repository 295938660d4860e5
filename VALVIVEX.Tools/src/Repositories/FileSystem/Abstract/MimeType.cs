namespace VALVIVEX.Tools.Repositories.FileSystem.Abstract
{
    /// <summary>
    /// Not consecutive: the text, XML and JSON kinds sit in separate ranges, and 99 is the log
    /// standard, which is sent as application/json. Keep the numbers stable.
    /// </summary>
    public enum MimeType
    {
        /// <summary>
        /// Nevypnene
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Default, text
        /// </summary>
        Default = 1,

        /// <summary>
        /// Plain text
        /// </summary>
        Text = 2,

        /// <summary>
        /// XML, text/xml
        /// </summary>
        TextXml = 11,

        /// <summary>
        /// XML, application/xml
        /// </summary>
        ApplicationXml = 12,

        /// <summary>
        /// XML, application/xslt+xml
        /// </summary>
        ApplicationXlstXml = 13,

        /// <summary>
        /// JSON, application/json
        /// </summary>
        ApplicationJson = 21,

        /// <summary>
        /// VALVIVEX Log standard v.01
        /// application/json
        /// </summary>
        ValvivexJsonLogStandard = 99
    }
}
