namespace valvivex.bradelix.DTO
{
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    /// <summary>
    /// Verze API
    /// </summary>
    [System.Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Common_Health_Detail
    {
    }

    /// <summary>
    /// Rychlý externí test
    /// </summary>
    [System.Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Common_Health_Simple
    {
    }
}
