using System.Xml;

namespace valvivex.update
{
    /// <summary>
    /// Gathers data server.
    /// </summary>
    public interface IFetchData
    {
        /// <summary>
        /// Retrieves the DeployPath from the registry
        /// </summary>
        /// <param name="productCode">Product Code</param>
        string GetDeployPath(string productCode);

        /// <summary>
        /// Retrieves the Manifest XML file from the server..
        /// </summary>
        /// <param name="servername">Name of the server</param>
        /// <param name="serverPort">Port where the AmIUp is available on the server.</param>
        /// <param name="serial">serial on the local machine</param>
        /// <param name="key">The key to unlock the pc</param>
        /// <returns>Manifest xml</returns>
        XmlElement GetUpdatePhp(string servername, string serverPort, string serial, string key, XmlElement manifest);

        /// <summary>
        /// Retrieves the Hotfix, force and sp levels from Server.
        /// </summary>
        /// <param name="servername">Name of the server.</param>
        /// <param name="serverPort">Port AmIUp is running on server.</param>
        /// <param name="serial">Serial Numer.</param>
        /// <param name="key">Key.</param>
        /// <returns>Has Hotfix, sp and force level from the server.</returns>
        XmlElement GetUpdatePhp(string servername, string serverPort, string serial, string key);
    }
}
