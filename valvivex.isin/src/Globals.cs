/*
 * Keeps static state shared across the module: the dialog owner handle, a synchronization context,
 * the COM starter and module core, and an error-display flag, plus a trace switch and assembly
 * identity helpers. HostProduct reads through Core, so Core must be assigned first or the read
 * throws.
 */
using System;
using System.IO.Compression;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Policy;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using System.Linq.Expressions;
using System.Xml.XPath;
using System.Threading;
using Microsoft.Win32;

namespace valvivex.isin
{
    [ComVisible(false)]
    [Guid("37752928-9AA2-43C3-8ACA-A46942E7082C"),
   ClassInterface(ClassInterfaceType.None)]
    public class Globals
    {
        public static BooleanSwitch ssIntf
        {
            get
            {
                // Each get builds a new switch named after ComStarter in lower case; the default
                // "1" leaves it enabled unless configuration overrides it.
                return new BooleanSwitch(typeof(ComStarter).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(Globals).ToString(), "1");
            }
        }
        public static string HostProduct
        {
            get
            {
                return Core.AisType;
            }
        }
        /// <summary>
        /// Zero means no owner window has been set.
        /// </summary>
        public static IntPtr DlgOwner { get; set; } = (IntPtr)0;
        public static SynchronizationContext SynchronizationContext { get; set; } = null;
        public static ComStarter comStarter { get; set; } = null;

        public static ModulCore Core { get; set; } = null;
        public static bool showErrorRequested { get; set; } = true;

        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        public static string GetNameAssembly()
        {
            return Assembly.GetExecutingAssembly().GetName().Name;
        }
    }
}
