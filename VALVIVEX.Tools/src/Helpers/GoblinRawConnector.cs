namespace VALVIVEX.Tools.Helpers
{
    /// <summary>
    /// Stand-in for the connector to the host program's native product tools, which read the product's
    /// serial number and name. Those native tools belong to the host on the desk and are not part of this
    /// repository, so the connector finds nothing: it returns no serial and leaves the product name as it
    /// was, and the caller falls back to the black-box listener's configured serial.
    /// </summary>
    public static class GoblinRawConnector
    {
        public static string TryFindSerialVersion(out string productName)
        {
            productName = null;
            return null;
        }
    }
}
