/*
 * A lung screening participation state change. It reuses the shared reason and KRZP ID fields and
 * has "data" as its XML root.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [XmlRootAttribute(ElementName = "data")]
    [Serializable]
    [ComVisible(false)]
    public class DTO_SZZ_ScreeningPlicUcast_ZmenaStavu : DTO_SZZ_ScreeningUcast_ZmenaStavu
    {
    }
}
