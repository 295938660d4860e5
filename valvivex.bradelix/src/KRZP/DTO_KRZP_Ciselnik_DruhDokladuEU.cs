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
    [Serializable, System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRZP_Ciselnik_DruhDokladuEU
    {
        /// <summary>
        /// Empty DTO for the document-type code list. The parameterless constructor lets
        /// XmlSerializer and Json.NET create it.
        /// </summary>
        public DTO_KRZP_Ciselnik_DruhDokladuEU()
        {

        }

    }
    #endregion DTO
}
