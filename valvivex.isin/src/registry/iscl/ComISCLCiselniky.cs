/*
 * Gives COM clients access to named ISCL code lists through GET requests. Each list has an Xml
 * method, which writes the reply into a caller's IStream, and a Str method, which returns it
 * through an out string. Both wrap the user XML and call GetCiselnik on one IsclCiselnikyServices
 * instance created with this object, passing the list name as a literal that selects what the
 * server returns. The constructor and Dispose log entry and result under the ssIntf switch, and
 * Dispose releases the service once.
 */
using valvivex.isin.logger;
using valvivex.isin.Tools.XmlAdaptor;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using static valvivex.isin.logger.Logger;

namespace valvivex.isin.registry.iscl
{
    /// <summary>
    /// Interface com rozhraní pro volání Ciselniky ISCL
    /// </summary>
    [Guid("6B031357-B2D5-464E-B37D-9A78385A8958")]
    [ComVisible(true)]
    public class ComISCLCiselniky
    {
        /// <summary>
        /// The trace switch is named after the lower-cased type name, "comisclciselniky", defaults
        /// to "1", and gates the Logger.Method and Result calls in this class.
        /// </summary>
        [ComVisible(false)]
        internal static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(ComISCLCiselniky).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(ComISCLCiselniky)), "1");
        /// <summary>
        /// Set on the first Dispose so that later calls return early.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; private set; } = false;

        /// <summary>
        /// Private, so it is never exposed to COM, and shared by every lookup on this instance.
        /// </summary>
        [ComVisible(false)]
        private IsclCiselnikyServices services { get; set; } = new IsclCiselnikyServices();

        public ComISCLCiselniky()
        {
            // Logs construction, subject to the ssIntf switch.
            Logger.Method(ssIntf);
        }

        public void Dispose()
        {
            // The flag is set before the service is released, so a second or re-entrant call does
            // nothing.
            if (Disposing) return;
            else Disposing = true;
            // The null-conditional call tolerates a missing service.
            services?.Dispose();
            Result(ssIntf);
        }

        /// <summary>
        /// volá ciselník "Leciva"
        /// </summary>
        [ComVisible(true)]
        public int LecivaXml(
            IStream xmlUser,
            IStream xmlOutput)
        {
            // The literal "Leciva" is the list name sent to GetCiselnik; the method name itself
            // plays no part in the request.
            return services.GetCiselnik("Leciva", new Xml(xmlUser), xmlOutput, RequestMethod.GET);
        }
        [ComVisible(true)]
        public int LecivaStr(
            String xmlUser,
            out String xmlOutput)
        {
            return services.GetCiselnik("Leciva", new Xml(xmlUser), out xmlOutput, RequestMethod.GET);
        }
        /// <summary>
        /// volá ciselník "DiagnostickaSkupina"
        /// </summary>
        [ComVisible(true)]
        public int DiagnostickaSkupinaXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            // Same pattern as Leciva: only the list name "DiagnostickaSkupina" differs.
            return services.GetCiselnik("DiagnostickaSkupina", new Xml(xmlUser), xmlOutput, RequestMethod.GET);
        }
        [ComVisible(true)]
        public int DiagnostickaSkupinaStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("DiagnostickaSkupina", new Xml(xmlUser), out xmlOutput, RequestMethod.GET);
        }
        /// <summary>
        /// volá ciselník "Odbornost"
        /// </summary>
        [ComVisible(true)]
        public int OdbornostXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            return services.GetCiselnik("Odbornost", new Xml(xmlUser), xmlOutput, RequestMethod.GET);
        }
        [ComVisible(true)]
        public int OdbornostStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("Odbornost", new Xml(xmlUser), out xmlOutput, RequestMethod.GET);
        }
        /// <summary>
        /// volá ciselník "Atc"
        /// </summary>
        [ComVisible(true)]
        public int AtcXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            // The name is sent as "Atc" in this mixed case.
            return services.GetCiselnik("Atc", new Xml(xmlUser), xmlOutput, RequestMethod.GET);
        }
        [ComVisible(true)]
        public int AtcStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("Atc", new Xml(xmlUser), out xmlOutput, RequestMethod.GET);
        }
        /// <summary>
        /// volá ciselník "Indikace"
        /// </summary>
        [ComVisible(true)]
        public int IndikaceXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            return services.GetCiselnik("Indikace", new Xml(xmlUser), xmlOutput, RequestMethod.GET);
        }
        [ComVisible(true)]
        public int IndikaceStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("Indikace", new Xml(xmlUser), out xmlOutput, RequestMethod.GET);
        }
        /// <summary>
        /// volá ciselník "Pojistovna"
        /// </summary>
        [ComVisible(true)]
        public int PojistovnaXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            return services.GetCiselnik("Pojistovna", new Xml(xmlUser), xmlOutput, RequestMethod.GET);
        }
        [ComVisible(true)]
        public int PojistovnaStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("Pojistovna", new Xml(xmlUser), out xmlOutput, RequestMethod.GET);
        }
        /// <summary>
        /// volá ciselník "UkonceniLecby"
        /// </summary>
        [ComVisible(true)]
        public int UkonceniLecbyXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            // Both UkonceniLecby methods send the same name, and only the output form differs.
            return services.GetCiselnik("UkonceniLecby", new Xml(xmlUser), xmlOutput, RequestMethod.GET);
        }        
        [ComVisible(true)]
        public int UkonceniLecbyStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("UkonceniLecby", new Xml(xmlUser), out xmlOutput, RequestMethod.GET);
        }

        /// <summary>
        /// volá ciselník "Info"
        /// </summary>
        [ComVisible(true)]
        public int InfoXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            // InfoXml is visible to COM, but InfoStr below has ComVisible(false), so the string
            // form of Info is reachable only from .NET code.
            return services.GetCiselnik("Info", new Xml(xmlUser), xmlOutput, RequestMethod.GET);
        }
        [ComVisible(false)]
        public int InfoStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("Info", new Xml(xmlUser), out xmlOutput, RequestMethod.GET);
        }
    }
}
