using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    /// <summary>
    /// Container pro sestavení dat žádosti.
    /// </summary>
    [ComVisible(false)]
    public interface IRequestContainer
    {
        /// <summary>
        /// Describes the format of the bytes held in Data, so the two must be set together.
        /// </summary>
        string ContentType { get; set; }
        byte[] Data { get; set; }
    }
}
