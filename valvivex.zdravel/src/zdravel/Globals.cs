using System.Reflection;

namespace valvivex.zdravel
{
    /// <summary>
    /// Values shared by the module.
    /// </summary>
    static class Globals
    {
        /// <summary>
        /// The version of this assembly, sent to the server as the client version.
        /// </summary>
        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
