namespace valvivex.lib.cgmserver
{   
    /// <summary>
    /// Implementations have to take these values from the server configuration rather than from the
    /// client.
    /// </summary>
    public interface IGlobalApplicationConfiguration
    {
        /// <summary>
        /// Nastaveno ve Web.Config 
        /// </summary>
        string ServerName { get; }
        /// <summary>
        /// Nastaveno ve Web.Config 
        /// </summary>
        string ServerPort { get; }
    }

    public interface IGlobalApplicationConfigurationSet : IGlobalApplicationConfiguration
    {
        /// <summary>
        /// The new modifier adds setters on top of the inherited getters.
        /// </summary>
        new string ServerName { get; set; }
        new string ServerPort { get; set; }
    }
}
