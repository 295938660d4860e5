/*
 * Requests the same named ISCL code lists as ComISCLCiselniky, but with the HTTP OPTIONS method
 * instead of GET. The class is not visible to COM, and its IsclCiselnikyServices comes from the
 * constructor instead of being created here. Each list has an Xml method, which writes into a
 * caller's IStream, and a Str method, which returns the reply through an out string. Both delegate
 * to GetCiselnik with the list name. Dispose disposes the injected service, so this object takes
 * over ownership of it.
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
    /// Interface com  rozhraní pro volání Ciselniky ISCL
    /// </summary>
    [Guid("07641B27-83C1-42E1-9883-357DB26EC01B")]
    [ComVisible(false)]
    public class ComISCLCiselnikyOptions
    {
        /// <summary>
        /// The trace switch is named "comisclciselnikyoptions", from the lower-cased type name, and
        /// defaults to "1".
        /// </summary>
        [ComVisible(false)]
        internal static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(ComISCLCiselnikyOptions).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(ComISCLCiselnikyOptions)), "1");

        /// <summary>
        /// Set on the first Dispose so that a repeat call returns early.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; private set; } = false;

        [ComVisible(false)]
        private IsclCiselnikyServices services { get; set; }

        /// <summary>
        /// Dispose will dispose this service, so a caller that shares it with other objects must
        /// not use it after disposing this one.
        /// </summary>
        public ComISCLCiselnikyOptions(IsclCiselnikyServices services)
        {
            Logger.Method(ssIntf);
            // A null service is stored as given: lookups then throw NullReferenceException, while
            // Dispose skips it through ?.
            this.services = services;
        }

        public void Dispose()
        {
            // The flag is set before disposal, so the injected service is disposed at most once
            // through this object.
            if (Disposing) return;
            else Disposing = true;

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
            // Only the method differs from the GET class: the same list name is sent with
            // RequestMethod.OPTIONS.
            return services.GetCiselnik("Leciva", new Xml(xmlUser), xmlOutput, RequestMethod.OPTIONS);
        }
        [ComVisible(true)]
        public int LecivaStr(
            String xmlUser,
            out String xmlOutput)
        {
            return services.GetCiselnik("Leciva", new Xml(xmlUser), out xmlOutput, RequestMethod.OPTIONS);
        }
        /// <summary>
        /// volá ciselník "DiagnostickaSkupina"
        /// </summary>
        [ComVisible(true)]
        public int DiagnostickaSkupinaXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            return services.GetCiselnik("DiagnostickaSkupina", new Xml(xmlUser), xmlOutput, RequestMethod.OPTIONS);
        }
        [ComVisible(true)]
        public int DiagnostickaSkupinaStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("DiagnostickaSkupina", new Xml(xmlUser), out xmlOutput, RequestMethod.OPTIONS);
        }
        /// <summary>
        /// volá ciselník "Odbornost"
        /// </summary>
        [ComVisible(true)]
        public int OdbornostXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            return services.GetCiselnik("Odbornost", new Xml(xmlUser), xmlOutput, RequestMethod.OPTIONS);
        }
        [ComVisible(true)]
        public int OdbornostStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("Odbornost", new Xml(xmlUser), out xmlOutput, RequestMethod.OPTIONS);
        }
        /// <summary>
        /// volá ciselník "Atc"
        /// </summary>
        [ComVisible(true)]
        public int AtcXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            // Here the list name is sent as upper-case "ATC", while ComISCLCiselniky sends "Atc".
            return services.GetCiselnik("ATC", new Xml(xmlUser), xmlOutput, RequestMethod.OPTIONS);
        }
        [ComVisible(true)]
        public int AtcStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("ATC", new Xml(xmlUser), out xmlOutput, RequestMethod.OPTIONS);
        }
        /// <summary>
        /// volá ciselník "Indikace"
        /// </summary>
        [ComVisible(true)]
        public int IndikaceXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            return services.GetCiselnik("Indikace", new Xml(xmlUser), xmlOutput, RequestMethod.OPTIONS);
        }
        [ComVisible(true)]
        public int IndikaceStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("Indikace", new Xml(xmlUser), out xmlOutput, RequestMethod.OPTIONS);
        }
        /// <summary>
        /// volá ciselník "Pojistovna"
        /// </summary>
        [ComVisible(true)]
        public int PojistovnaXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            return services.GetCiselnik("Pojistovna", new Xml(xmlUser), xmlOutput, RequestMethod.OPTIONS);
        }
        /// <summary>
        /// Unlike the other Str methods, this one takes the user XML as an IStream; the output is
        /// still returned as a string.
        /// </summary>
        [ComVisible(true)]
        public int PojistovnaStr(
                IStream xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("Pojistovna", new Xml(xmlUser), out xmlOutput, RequestMethod.OPTIONS);
        }
        /// <summary>
        /// volá ciselník "UkonceniLecby"
        /// </summary>
        [ComVisible(true)]
        public int UkonceniLecbyXml(
                IStream xmlUser,
                IStream xmlOutput)
        {
            // No Info lists exist in this class; UkonceniLecby is the last pair.
            return services.GetCiselnik("UkonceniLecby", new Xml(xmlUser), xmlOutput, RequestMethod.OPTIONS);
        }
        [ComVisible(true)]
        public int UkonceniLecbyStr(
                String xmlUser,
                out String xmlOutput)
        {
            return services.GetCiselnik("UkonceniLecby", new Xml(xmlUser), out xmlOutput, RequestMethod.OPTIONS);
        }
    }
}
