using VALVIVEX.Tools.Log.EventReporting.Model;

namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    /// <summary>
    /// Kompozitor FileName
    /// </summary>
    public interface ICompositor
    {
        /// <summary>
        /// Konverzia objektu FileName
        /// </summary>
        /// <param name="fileName"><see cref="FileName"/></param>
        /// <returns><see cref="FileName"/></returns>
        FileName Composite(FileName fileName);

        /// <summary>
        /// Naplnenie objektu Examined
        /// </summary>
        /// <param name="unifiedLog"><see cref="IUnifiedLog"/></param>
        /// <param name="bz2Bytes">Bajty xml.bz2</param>
        void FillProperties(IUnifiedLog unifiedLog, byte[] bz2Bytes);
    }
}
