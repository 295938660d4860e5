using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRZP
{
    #region DTO

    /// <summary>
    /// DTO: Data Transfer Object for KRZP_Poziadavek elements that belongs to the request and need to applied for the incomming notification response.
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ComVisible(false)
    , XmlRoot(ElementName = "data")
    ]
    public class DTO_KRZP_Hledat_Jmeno_Prijmeni_Datum : DTO_KRZP_Pracovnik
    {

    }
    #endregion DTO
}
