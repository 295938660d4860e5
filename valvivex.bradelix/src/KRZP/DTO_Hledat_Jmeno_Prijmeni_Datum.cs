/*
 * Adds only a "data" XML root to DTO_Pracovnik, so Jmeno, Prijmeni and DatumNarozeni come
 * unchanged from that base.
 */
using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRZP
{
    [Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Hledat_Jmeno_Prijmeni_Datum : DTO_Pracovnik
    {

    }
}
