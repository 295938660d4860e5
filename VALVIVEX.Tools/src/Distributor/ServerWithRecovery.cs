namespace VALVIVEX.Tools.Distributor
{
    /// <summary>
    /// The window handle the distributor hands to the server invokers: none, since the distributor
    /// works without a window of its own.
    /// </summary>
    internal static class ServerWithRecovery
    {
        public const int Cgmserver = 0;
    }
}
