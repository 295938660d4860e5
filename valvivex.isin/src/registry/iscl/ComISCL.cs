/*
 * Exposes ISCL registry operations to COM clients, each as a pair of methods. The Xml variant
 * writes the reply into a caller-supplied IStream, and the Str variant returns it through an out
 * string. Every method wraps the config and data in Xml and passes them, with a fixed endpoint
 * path such as "Lecba/Nova" and a provider object for that operation, to one shared
 * IsclServices.GetData call using POST. The Ciselnik property gives access to the code-list
 * lookups.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.registry.iscl
{
    [Guid("C3CC08AD-A5A9-43B4-B7C5-BAA7D9FA08F7")]
    [ComVisible(true)]
    public class ComISCL
    {
        /// <summary>
        /// A new provider is created for each call, so no provider state carries over from one call
        /// to the next.
        /// </summary>
        [ComVisible(true)]
        public int LecbaNovaXml(IStream xmlConfig, IStream xmlData, IStream xmlOutput)
        {
            return services.GetData("Lecba/Nova", new IsclLecbaProvider(), new Xml(xmlConfig), new Xml(xmlData), xmlOutput, RequestMethod.POST);
        }
        [ComVisible(true)]
        public int LecbaNovaStr(string xmlConfig, string xmlData, out string xmlOutput)
        {
            return services.GetData("Lecba/Nova", new IsclLecbaProvider(), new Xml(xmlConfig), new Xml(xmlData), out xmlOutput, RequestMethod.POST);
        }

        /// <summary>
        /// Uses the same provider type as LecbaNova; only the endpoint path "Lecba/Zmena" tells the
        /// two apart.
        /// </summary>
        [ComVisible(true)]
        public int LecbaZmenaXml(IStream xmlConfig, IStream xmlData, IStream xmlOutput)
        {
            return services.GetData("Lecba/Zmena", new IsclLecbaProvider(), new Xml(xmlConfig), new Xml(xmlData), xmlOutput, RequestMethod.POST);
        }
        [ComVisible(true)]
        public int LecbaZmenaStr(string xmlConfig, string xmlData, out string xmlOutput)
        {
            return services.GetData("Lecba/Zmena", new IsclLecbaProvider(), new Xml(xmlConfig), new Xml(xmlData), out xmlOutput, RequestMethod.POST);
        }


        /// <summary>
        /// An information query, yet it also goes out as POST with its own provider type.
        /// </summary>
        [ComVisible(true)]
        public int LecbaInfoXml(IStream xmlConfig, IStream xmlData, IStream xmlOutput)
        {
            return services.GetData("Lecba/Info", new IsclLecbaInfoProvider(), new Xml(xmlConfig), new Xml(xmlData), xmlOutput, RequestMethod.POST);
        }
        [ComVisible(true)]
        public int LecbaInfoStr(string xmlConfig, string xmlData, out string xmlOutput)
        {
            return services.GetData("Lecba/Info", new IsclLecbaInfoProvider(), new Xml(xmlConfig), new Xml(xmlData), out xmlOutput, RequestMethod.POST);
        }

        [ComVisible(true)]
        public int PodaniNoveXml(IStream xmlConfig, IStream xmlData, IStream xmlOutput)
        {
            return services.GetData("Podani/Nove", new IsclPodaniProvider(), new Xml(xmlConfig), new Xml(xmlData), xmlOutput, RequestMethod.POST);
        }
        [ComVisible(true)]
        public int PodaniNoveStr(string xmlConfig, string xmlData, out string xmlOutput)
        {
            return services.GetData("Podani/Nove", new IsclPodaniProvider(), new Xml(xmlConfig), new Xml(xmlData), out xmlOutput, RequestMethod.POST);
        }

        [ComVisible(true)]
        public int PodaniZmenaXml(IStream xmlConfig, IStream xmlData, IStream xmlOutput)
        {
            return services.GetData("Podani/Zmena", new IsclPodaniProvider(), new Xml(xmlConfig), new Xml(xmlData), xmlOutput, RequestMethod.POST);
        }
        [ComVisible(true)]
        public int PodaniZmenaStr(string xmlConfig, string xmlData, out string xmlOutput)
        {
            return services.GetData("Podani/Zmena", new IsclPodaniProvider(), new Xml(xmlConfig), new Xml(xmlData), out xmlOutput, RequestMethod.POST);
        }

        /// <summary>
        /// Cancellation has its own provider, while Nove and Zmena share IsclPodaniProvider.
        /// </summary>
        [ComVisible(true)]
        public int PodaniStornoXml(IStream xmlConfig, IStream xmlData, IStream xmlOutput)
        {
            return services.GetData("Podani/Storno", new IsclPodaniStornoProvider(), new Xml(xmlConfig), new Xml(xmlData), xmlOutput, RequestMethod.POST);
        }
        [ComVisible(true)]
        public int PodaniStornoStr(string xmlConfig, string xmlData, out string xmlOutput)
        {
            return services.GetData("Podani/Storno", new IsclPodaniStornoProvider(), new Xml(xmlConfig), new Xml(xmlData), out xmlOutput, RequestMethod.POST);
        }

        /// <summary>
        /// Created together with this object; it is a separate instance with its own
        /// IsclCiselnikyServices.
        /// </summary>
        [ComVisible(true)]
        public ComISCLCiselniky Ciselnik { get; set; } = new ComISCLCiselniky();

        /// <summary>
        /// One IsclServices instance serves every call made on this object; it is private and so
        /// not exposed to COM.
        /// </summary>
        private IsclServices services { get; set; } = new IsclServices();
    }
}
