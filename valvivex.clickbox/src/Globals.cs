using System;
using valvivex.clickbox.dto;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using valvivex.clickbox.Properties;
using System.Drawing;
using System.Threading;

namespace valvivex.clickbox
{
    /// <summary>
    /// Globální proměné a fce
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Globals
    {
        /// <summary>
        /// Zda bude probíhat logování
        /// </summary>
        public static BooleanSwitch ssIntf => new BooleanSwitch(typeof(ComStarter).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(Globals).ToString(), "1");

        /// <summary>
        /// Uložení handle okna, kterým bude nadřazeno dialogové okno
        /// </summary>
        public static IntPtr DlgOwner { get; set; } = IntPtr.Zero;

        /// <summary>
        /// Uložení kontextu z WPF
        /// Intrenet Explorer kvuli pravlu STA a MTA
        /// </summary>
        public static SynchronizationContext SynchronizationContext { get; set; } = null;

        /// <summary>
        /// Zda se bude vypisovat chybové hlášení -  false pokud baezobložka nepovolí logování
        /// </summary>
        public static bool showErrorRequested { get; set; } = true;

        /// <summary>
        /// Název produktu při kterém je spuštěn modul clickbox
        /// </summary>      
        public static string HostProduct { get; set; } = "";

        /// <summary>
        /// Verze assembly modulu clickbox
        /// </summary>
        public static String GetVersion()
        {
            // Reports the version of this module's assembly, not of the host application.
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Název assembly modulu clickbox
        /// </summary>
        public static String GetNameAssembly()
        {
            return Assembly.GetExecutingAssembly().GetName().Name.ToString();
        }

        /// <summary>
        /// Ikona aplikace dle produktu
        /// </summary>
        public static Icon GetDefaultIcon()
        {
            // HostProduct must match one of the product names exactly, with case and whitespace
            // significant; any other value, including the empty default, gives the generic icon.
            if (HostProduct == Resources.PRODUCT_NAME_FOR_AMICUS) return Resources.Amicus;
            if (HostProduct == Resources.PRODUCT_NAME_FOR_PCDOKTOR) return Resources.Pcdoktor;            
            if (HostProduct == Resources.PRODUCT_NAME_FOR_PCDENT) return Resources.Pcdent;
            if (HostProduct == Resources.PRODUCT_NAME_FOR_DENTIST) return Resources.Dentist;
            if (HostProduct == Resources.PRODUCT_NAME_FOR_MEDICUS) return Resources.Medicus;
            return Resources.VALVIVEX;
        }

        public static ComStarter ComStarter { get; set; } = null;

        public static ModulCore Core { get; set; } = null;
    }
}
