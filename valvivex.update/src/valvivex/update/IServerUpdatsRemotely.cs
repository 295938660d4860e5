namespace valvivex.update
{
    /// <summary>
    /// to invoke the auto update service remotely.
    /// </summary>
    public interface IServerUpdatsRemotely
    {
        /// <summary>
        /// update the environment from the server.
        /// </summary>
        /// <param name="serial">server machine serial number.</param>
        /// <param name="servername">server name.</param>
        /// <param name="serverport">port number.</param>
        void GetServerUpdatesRemotely(string serial, string servername, string serverport);
    }
}
