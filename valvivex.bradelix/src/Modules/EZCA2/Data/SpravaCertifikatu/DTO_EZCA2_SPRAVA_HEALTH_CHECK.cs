/*
 * Empty request body for the health check; XmlSerializer writes it as a bare data element.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace valvivex.bradelix.Modules.EZCA2.Data.SpravaCertifikatu
{
    [Serializable,
    XmlRoot("data"),
    ComVisible(false)]
    public class DTO_EZCA2_SPRAVA_HEALTH_CHECK
    {
    }
}
