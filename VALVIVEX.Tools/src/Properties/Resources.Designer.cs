namespace VALVIVEX.Tools.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the texts in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("VALVIVEX.Tools.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static string ACTION_CANCELLED_ON_USER_REQUEST => ResourceManager.GetString("ACTION_CANCELLED_ON_USER_REQUEST", Culture);
        internal static string NAME_RESOLUTION_FAILURE => ResourceManager.GetString("NAME_RESOLUTION_FAILURE", Culture);
        internal static string CHECK_INET_CONN_AND_DNS => ResourceManager.GetString("CHECK_INET_CONN_AND_DNS", Culture);
        internal static string CONNECT_FAILURE => ResourceManager.GetString("CONNECT_FAILURE", Culture);
        internal static string CHECK_INET_CONN => ResourceManager.GetString("CHECK_INET_CONN", Culture);
        internal static string TRUST_FAILURE => ResourceManager.GetString("TRUST_FAILURE", Culture);
        internal static string CHECK_CERTIFICATE_POLICY => ResourceManager.GetString("CHECK_CERTIFICATE_POLICY", Culture);
        internal static string COMMUNICATION_FAILURE => ResourceManager.GetString("COMMUNICATION_FAILURE", Culture);
        internal static string EP_INVALID_FORMAT_OF_ADDRESS_0 => ResourceManager.GetString("EP_INVALID_FORMAT_OF_ADDRESS_0", Culture);
        internal static string EP_STRING_0_IS_NOT_VALID_IP_ADDRESS_NOR_PC_NAME => ResourceManager.GetString("EP_STRING_0_IS_NOT_VALID_IP_ADDRESS_NOR_PC_NAME", Culture);
        internal static string EP_PORT_0_IS_OUT_OF_ALLOWED_SCOPE => ResourceManager.GetString("EP_PORT_0_IS_OUT_OF_ALLOWED_SCOPE", Culture);
        internal static string EP_PORT_0_IS_NOT_VALID_PORT_NUMBER => ResourceManager.GetString("EP_PORT_0_IS_NOT_VALID_PORT_NUMBER", Culture);
        internal static string EP_OPITUNNEL_CONNECTION_FAILED => ResourceManager.GetString("EP_OPITUNNEL_CONNECTION_FAILED", Culture);
        internal static string EP_CONNECTION_REFUSED => ResourceManager.GetString("EP_CONNECTION_REFUSED", Culture);
    }
}
