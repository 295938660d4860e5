/*
 * Empty class with only a parameterless constructor, so it serializes to an element or object with
 * no content.
 */
using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRZP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Ciselnik_DruhDokladuEU
    {
        public DTO_Ciselnik_DruhDokladuEU()
        {
        }

    }
}
