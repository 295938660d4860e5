namespace valvivex.clickbox
{
    /// <summary>Where the server named by the host's initialise document is.</summary>
    internal interface IServerIDInitializeDoc
    {
        string ServerName { get; }
        string ServerPort { get; }
    }
}
