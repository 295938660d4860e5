using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.Modules.EZCA2
{
    /*
     * 
     *        Structure of request data passed to external program
     * 
     */

    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_EZCA2_SPRAVA_SEZNAM_CHYB
    {
    }
}
