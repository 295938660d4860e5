using VALVIVEX.Tools.Log.EventReporting.Model;

namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    /// <summary>
    /// Dekompozitor FileName
    /// </summary>
    public interface IDecomposer
    {
        /// <summary>
        /// Rozlozenie objektu FileName
        /// </summary>
        /// <param name="fileName"><see cref="FileName"/></param>
        /// <returns><see cref="FileName"/></returns>
        FileName Decompose(FileName fileName);
    }
}
