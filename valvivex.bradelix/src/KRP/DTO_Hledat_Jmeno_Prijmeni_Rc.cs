/*
 * Adds nothing to DTO_Osoba, so it serializes like its base, except that its XML root element is
 * named data.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRP

{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Hledat_Jmeno_Prijmeni_Rc : DTO_Osoba
    {

    }// class DTO_Hledat_Jmeno_Prijmeni_Rc
}// namespace
