using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace valvivex.bradelix
{
    // The module resolvers under the names the services and JSON writers use. KRP, KRZP, KRPZS
    // and DU are the resolvers written beside them under their registry names; SZZ, ELP and EZCA2
    // map the request data to the member name their JSON writers read.

    [ComVisible(false)]
    public class KRP_ServiceDataContractResolver : PacientServiceDataContractResolver
    {
        public KRP_ServiceDataContractResolver() : base(null) { }
        public KRP_ServiceDataContractResolver(Dictionary<string, string> propertyNameMap) : base(propertyNameMap) { }
    }

    [ComVisible(false)]
    public class KRP_Ciselnik_ServiceDataContractResolver : PacientCiselnikServiceDataContractResolver
    {
        public KRP_Ciselnik_ServiceDataContractResolver() : base(null) { }
        public KRP_Ciselnik_ServiceDataContractResolver(Dictionary<string, string> propertyNameMap) : base(propertyNameMap) { }
    }

    [ComVisible(false)]
    public class KRZP_ServiceDataContractResolver : PracovnikServiceDataContractResolver
    {
        public KRZP_ServiceDataContractResolver() : base(null) { }
        public KRZP_ServiceDataContractResolver(Dictionary<string, string> propertyNameMap) : base(propertyNameMap) { }
    }

    [ComVisible(false)]
    public class KRPZS_ServiceDataContractResolver : PoskytovatelServiceDataContractResolver
    {
        public KRPZS_ServiceDataContractResolver() : base(null) { }
        public KRPZS_ServiceDataContractResolver(Dictionary<string, string> propertyNameMap) : base(propertyNameMap) { }
    }

    [ComVisible(false)]
    internal class KRPZS_ServiceZadostDataContractResolver : PoskytovatelServiceZadostDataContractResolver
    {
        public KRPZS_ServiceZadostDataContractResolver() : base(null) { }
        public KRPZS_ServiceZadostDataContractResolver(Dictionary<string, string> propertyNameMap) : base(propertyNameMap) { }
    }

    [ComVisible(false)]
    public class DU_ServiceDataContractResolver : DUServiceDataContractResolver
    {
        public DU_ServiceDataContractResolver() : base(null) { }
        public DU_ServiceDataContractResolver(Dictionary<string, string> propertyNameMap) : base(propertyNameMap) { }
    }

    [ComVisible(false)]
    public class SZZ_ServiceDataContractResolver : ServiceDataContractResolver
    {
        public SZZ_ServiceDataContractResolver() : this(null) { }
        public SZZ_ServiceDataContractResolver(Dictionary<string, string> propertyNameMap)
            : base(propertyNameMap ?? new Dictionary<string, string> { { "zadostData", "ZadostData" }, { "ZadostData", "ZadostData" } }) { }
    }

    [ComVisible(false)]
    public class ELP_ServiceDataContractResolver : ServiceDataContractResolver
    {
        public ELP_ServiceDataContractResolver() : this(null) { }
        public ELP_ServiceDataContractResolver(Dictionary<string, string> propertyNameMap)
            : base(propertyNameMap ?? new Dictionary<string, string> { { "zadostData", "ZadostData" }, { "ZadostData", "ZadostData" } }) { }
    }

    [ComVisible(false)]
    public class EZCA2_SPRAVA_DataContractResolver : ServiceDataContractResolver
    {
        public EZCA2_SPRAVA_DataContractResolver() : this(null) { }
        public EZCA2_SPRAVA_DataContractResolver(Dictionary<string, string> propertyNameMap)
            : base(propertyNameMap ?? new Dictionary<string, string> { { "zadostData", "ZadostData" }, { "ZadostData", "ZadostData" } }) { }
    }
}
