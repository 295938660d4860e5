namespace valvivex.clickbox
{
    /// <summary>
    /// Ways a call reaches the server beside the HTTP methods. Standalone names the standalone
    /// client's own calls, which send no language of their own; no HTTP method has its value.
    /// </summary>
    internal static class CommunicationMethods
    {
        public const RequestMethod Standalone = (RequestMethod)(-1);
    }
}
