/*
===============================================================================
 Class : ComStarter
===============================================================================
*/

#region Imports directives

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using valvivex.lib;
using valvivex.eRecept;

using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Newtonsoft.Json;

using System.Xml;
using System.Xml.Serialization;
using VALVIVEX.Tools.Alcatraz;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using valvivex.zdravel.Helpers;
using VALVIVEX.Tools;

#endregion

namespace valvivex.zdravel
{
    /// <summary>
    /// Main entry point to module for COM clients.
    /// </summary>
    /// <remarks>
    /// Nastavení úrovně logování:
    /// ssIntf: <add name="valvivex.zdravel.comstarter" value="1" />
    /// ssAddRemoveTempPath: <add name="valvivex.zdravel.comstarter.addremovetemppath" value="1" />
    /// ssLogFileData: <add name="valvivex.zdravel.logfiledata" value="1" />
    /// Pokud je treba odstranit lhute pro binding
    /// <binding name="BasicHttpBinding_Zdravel1"
    /// maxBufferSize="2147483647" maxReceivedMessageSize="2147483647"
    /// sendTimeout="00:40:00" receiveTimeout="00:40:00" closeTimeout="00:40:00">
    /// </remarks>
    [Guid("1B11AD17-D5BE-4633-9AB4-FCDE44104427")]
    [ClassInterface(ClassInterfaceType.None)]
    [Description("Main entry point to module for COM clients.")]
    [ComVisible(true)]
    public sealed class ComStarter
    {
        #region Static Fields

        /// <summary>
        /// Despite this switch, most trace lines in this class use Trace.WriteLine and are written
        /// whatever the switch says. Only the two save-path messages check ssIntf.Enabled.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ComStarter).Name.ToLowerInvariant(), String.Concat("Protokoluje rozhrani ", typeof(ComStarter).ToString()), "1");

        #region Nested type: Win32WindowAdaptor

        /// <summary>
        /// Wraps a raw window handle passed in by the COM caller so it can serve as the owner of a
        /// message box. The int is widened to IntPtr on each read.
        /// </summary>
        private class Win32WindowAdaptor : IWin32Window
        {
            private int handle;

            public Win32WindowAdaptor(int handle)
            {
                this.handle = handle;
            }

            public IntPtr Handle
            {
                get
                {
                    return new IntPtr(handle);
                }
            }
        }

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Stays null until SetAlcatrazService is called. Every ZdravelNet is built with whatever
        /// value is here at call time.
        /// </summary>
        private IAlcatrazService alcatrazService;
        /// <summary>
        /// Shared by all calls on this instance, so Initialize and Login must run first for later
        /// checks to see configuration and user identity.
        /// </summary>
        private ModulCore core;
        /// <summary>
        /// Cancelled by Close. Its token is passed only to the task started in
        /// ZdravelCheckSingleAsync, and a token given to StartNew stops the task only if it has not
        /// yet begun running.
        /// </summary>
        private System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource();

        #endregion
        #region Constructors

        /// <summary>
        /// Konstruuje novou instanci.
        /// </summary>
        public ComStarter()
        {
            try
            {
                // The listener is added only when the global collection reports it is not already
                // there, so creating several ComStarter objects does not register it repeatedly.
                var blackBox = new BlackBoxTraceListener("blacklist");
                if (!Trace.Listeners.Contains(blackBox))
                    Trace.Listeners.Add(blackBox);

                core = new ModulCore(Globals.GetVersion());
            }
            catch (Exception exc)
            {
                ValvivexContainer.FailException(exc, "Constructor", new StackTrace(true));
                // Rethrown after being reported, so a failure here makes object creation fail for
                // the COM client rather than leaving an instance without a core.
                throw;
            }
        }
        #endregion
        #region Methods

        public void Close()
        {
            Trace.WriteLine(String.Format("[{0}]|{1}|+Close", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            try
            {
                // Cancel can throw if listeners registered on the token throw. Such errors are
                // only traced, so Close itself does not fail.
                cts.Cancel();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
            Trace.WriteLine(String.Format("[{0}]|{1}|-Close", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// Inicializace dialogů modulu.
        /// </summary>
        /// <param name="initializeDoc">XML konfigurace služby.</param>
        [ComVisible(false)]
        public void Initialize(XmlElement initializeDoc)
        {
            // Errors are reported and traced but not rethrown, so the caller gets no signal. The
            // core then keeps its previous configuration, or none.
            try
            {
                Trace.WriteLine(String.Format("[{0}]|{1}|+Initialize|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), initializeDoc != null ? initializeDoc.OuterXml : String.Empty));
                // init base config
                core.Initialize(initializeDoc);
                Trace.WriteLine(String.Format("[{0}]|{1}|-Initialize", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            }
            catch (Exception ex)
            {
                ValvivexContainer.FailException(ex, "App_DispatcherUnhandledException", new StackTrace(true));
                Trace.WriteLine(String.Format("[{0}]|{1}|xInitialize|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"),ex));
            }
        }

        /// <summary>
        /// Provede zápis dat identifikace uživatele k modulu (grafikonu).
        /// </summary>
        /// <param name="userId">Id uživatele.</param>
        [ComVisible(true)]
        public void Login(string userId)
        {
            // A non-numeric id makes core.Login throw ArgumentException. This is reported and
            // swallowed here, and the earlier identity stays in effect.
            try
            {
                Trace.WriteLine(String.Format("[{0}]|{1}|+Login", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                core.Login(userId);
                Trace.WriteLine(String.Format("[{0}]|{1}|-Login", ssIntf.DisplayName, DateTime.Now.ToString("o")));

            }
            catch (Exception ex)
            {
                ValvivexContainer.FailException(ex, "App_DispatcherUnhandledException", new StackTrace(true));
                Trace.WriteLine(String.Format("[{0}]|{1}|xLogin|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ex));
            }
        }

        [ComVisible(true)]
        public void SetAlcatrazService(Object alcatrazService)
        {
            try
            {
                Trace.WriteLine(String.Format("[{0}]|{1}|+SetAlcatrazService|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), alcatrazService));
                // An object that does not implement IAlcatrazService fails this cast with
                // InvalidCastException. That is reported and then rethrown to the caller, unlike
                // the other methods here.
                this.alcatrazService = (IAlcatrazService)alcatrazService;
                Trace.WriteLine(String.Format("[{0}]|{1}|-SetAlcatrazService", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("[{0}]|{1}|xCreateUser|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ex));
                ValvivexContainer.FailException(ex, "SetAlcatrazService", new StackTrace(true));
                throw ex;
            }
        }

        [ComVisible(true)]
        public string ZdravelCheckSingle(int dlgOwnerHandle, string from, string cispoj, string idczp, string pristHeslo)
        {
            try
            {
                // A fresh ZdravelNet per call reads the current core and service. Any exception
                // becomes a "0|" string followed by its message instead of a COM error.
                var zdravelNet = new ZdravelNet(core, alcatrazService);
                return zdravelNet.ZdravelCheckSingle(dlgOwnerHandle, from, cispoj, idczp, pristHeslo, null);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("[{0}]|{1}|xCreateUser|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ex));
                ValvivexContainer.FailException(ex, "ZdravelCheckSingle", new StackTrace(true));
                return "0|" + ex.Message;
            }
        }

        [ComVisible(true)]
        public ZdravelResult ZdravelCheckSingleAsync(int dlgOwnerHandle, string from, string cispoj, string idczp, string pristHeslo)
        {
            Trace.WriteLine(String.Format("[{0}]|{1}|+ZdravelCheckSingleAsync|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), dlgOwnerHandle, from, cispoj));
            // Runs the same check as ZdravelCheckSingle on a long-running task under the current
            // scheduler. The method returns at once with a ZdravelResult that wraps the task as an
            // observable. Exceptions from the check are not caught here and come out through that
            // observable.
            var task =
                System.Threading.Tasks.Task.Factory.StartNew<string>
                (
                    () =>
                    {
                        var zdravelNet = new ZdravelNet(core, alcatrazService);
                        return zdravelNet.ZdravelCheckSingle(dlgOwnerHandle, from, cispoj, idczp, pristHeslo, null);
                    }
                    , this.cts.Token
                    , System.Threading.Tasks.TaskCreationOptions.LongRunning
                    , System.Threading.Tasks.TaskScheduler.Current
                );
            var result = new ZdravelResult(task.ToObservable());
            Trace.WriteLine(String.Format("[{0}]|{1}|-ZdravelCheckSingleAsync|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), dlgOwnerHandle, from, cispoj, result));
            return result;
        }

        [ComVisible(true)]
        public string ZdravelCheckSingleXml(int dlgOwnerHandle, System.Runtime.InteropServices.ComTypes.IStream outputXml, string from, string cispoj, string idczp, string pristHeslo)
        {
            try
            {
                // The check writes its XML into this buffer first. The whole buffer is then copied
                // to the caller's output in one step, using whichever of the two paths below the
                // manipulator reports as usable.
                var memoryStream = new MemoryStream();
                var zdravelNet = new ZdravelNet(core, alcatrazService);
                var retCode = zdravelNet.ZdravelCheckSingle(dlgOwnerHandle, from, cispoj, idczp, pristHeslo, memoryStream);

                var xmlDOMDocumentManipulator = new XMLDOMDocumentManipulator(
                    outputXml);

                bool isXMLDOMDocumentSupported = xmlDOMDocumentManipulator.IsXMLDOMDocumentSupported();

                if (isXMLDOMDocumentSupported)
                {
                    Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|saving using IXMLDOMDocument.load|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), memoryStream.Length));
                    xmlDOMDocumentManipulator.SaveToXMLDOMDocument(
                        memoryStream.ToArray());
                }
                else
                {
                    Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|saving using SaveToComStream|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    // The byte count is the full buffer length. Passing IntPtr.Zero for the
                    // written-count pointer means the number of bytes actually written is not read
                    // back.
                    outputXml.Write(memoryStream.ToArray(), (int)memoryStream.Length, IntPtr.Zero);
                }
                return retCode;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("[{0}]|{1}|xCreateUser|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ex));
                ValvivexContainer.FailException(ex, "ZdravelCheckSingle", new StackTrace(true));
                return "0|" + ex.Message;
            }
        }

        [ComVisible(true)]
        public string ZdravelGate(int dlgOwnerHandle, System.Runtime.InteropServices.ComTypes.IStream outputXml, string from, string idczp, string pristHeslo, string dastaFilePath, string attachementFileNames)
        {
            try
            {
                // Same buffer-then-copy flow as ZdravelCheckSingleXml, but for the gate call with
                // a file path and attachment names.
                var memoryStream = new MemoryStream();
                var zdravelNet = new ZdravelNet(core, alcatrazService);
                var retCode = zdravelNet.ZdravelGate(dlgOwnerHandle, from, idczp, pristHeslo, dastaFilePath, attachementFileNames, memoryStream);

                var xmlDOMDocumentManipulator = new XMLDOMDocumentManipulator(
                    outputXml);

                bool isXMLDOMDocumentSupported = xmlDOMDocumentManipulator.IsXMLDOMDocumentSupported();

                if (isXMLDOMDocumentSupported)
                {
                    Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|saving using IXMLDOMDocument.load|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), memoryStream.Length));
                    xmlDOMDocumentManipulator.SaveToXMLDOMDocument(
                        memoryStream.ToArray());
                }
                else
                {
                    Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|saving using SaveToComStream|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    outputXml.Write(memoryStream.ToArray(), (int)memoryStream.Length, IntPtr.Zero);
                }
                return retCode;
            }
            catch (TimeoutException ex)
            {
                Trace.WriteLine(String.Format("[{0}]|{1}|xCreateUser|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ex));
                MessageBox.Show(new Win32WindowAdaptor(dlgOwnerHandle), "Vypršel čas pro komunikaci se službou ZDRAVEL.", "Chyba při komunikaci se službou ZDRAVEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "0";
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("[{0}]|{1}|xCreateUser|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ex));
                ValvivexContainer.FailException(ex, "ZdravelGate", new StackTrace(true));
                return "0|" + ex.Message;
            }
        }

        [ComVisible(true)]
        public string ZdravelView(int dlgOwnerHandle, string username, string idc_kl, string ico, string pcz)
        {
            try
            {
                // Uses the same per-call ZdravelNet pattern, and failures become a "0|" string
                // followed by the message.
                var zdravelNet = new ZdravelNet(core, alcatrazService);
                return zdravelNet.ZdravelView(dlgOwnerHandle, username, idc_kl, ico, pcz);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("[{0}]|{1}|xZdravelView|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ex));
                ValvivexContainer.FailException(ex, "ZdravelCheckSingle", new StackTrace(true));
                return "0|" + ex.Message;
            }
        }
        #endregion

        /// <summary>
        /// Resolves a handle to a window object by trying Control.FromHandle and then
        /// NativeWindow.FromHandle. A zero handle, or a handle neither lookup knows, gives null.
        /// </summary>
        private static System.Windows.Forms.IWin32Window WindowFromHandle(int handle)
        {
            IntPtr ptr = new IntPtr(handle);
            IWin32Window window = null;
            if (ptr != IntPtr.Zero)
            {
                window = Control.FromHandle(ptr);
                if (window == null)
                {
                    window = NativeWindow.FromHandle(ptr);
                }
            }
            return window;
        }
    }
}
