/*
 * Builds the launcher XML for a modal login window, writes it to a temp file and starts
 * VALVIVEXBrowserLoader.exe with that file's path. Failures are reported through ErrorMessage and
 * a false result. ShowBrowser calls GenerujConfig, finds the loader beside the host program and
 * starts it, retrying elevated after a SecurityException. IsBrowserShow is meaningful only after a
 * successful ShowBrowser.
 */
using valvivex.nia.logger;
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Xml.Linq;

namespace valvivex.nia
{
    /// <summary>
    /// Starts the external VALVIVEXBrowserLoader with an XML config file and keeps its Process so
    /// that IsBrowserShow can check it.
    /// </summary>
    class VALVIVEXBrowserHelper
    {
        /// <summary>
        /// Set only by a successful Process.Start and null until then. A later failed start keeps
        /// the previously started process here.
        /// </summary>
        public Process Process { get; private set; } = null;
        /// <summary>
        /// Set on the failure paths of ShowBrowser and IsBrowserShow and not reset on success, so
        /// read it only after a false result. ShowBrowser's outer catch logs the error without
        /// setting it.
        /// </summary>
        public string ErrorMessage { get; internal set; }


        private string GenerujConfig(string parentForm, string url)
        {
            Logger.Method();
            // The root holds two sections: form for the window and browser for the page. The
            // parent element is left out through a null content item when parentForm is empty.
            XDocument document = new XDocument(new XElement("browser_param"));

            document.Root.Add(new XElement("form",
                new XElement("moduleName", "sukl_nia"),
                string.IsNullOrEmpty(parentForm) ? null : new XElement("parent", parentForm),
                new XElement("caption", "Přihlášení pomocí Národní identity"),
                new XElement("modal", "1"),
                new XElement("topMost", "0"),
                new XElement("formSize", new XAttribute("width", 900), new XAttribute("height", 800), new XAttribute("minWidth", 600), new XAttribute("minHeight", 300)),
                //ostatní hodnoty mají výchozí nastavení
                new XElement("windowsState", 1),
                new XElement("enableHightDPISupport", 1),
                new XElement("startPosition", 0),
                new XElement("minimizeButton", 0),
                new XElement("maximizeButton", 0),
                new XElement("closeOnEscape", "1")
                ));

            // The same url is used both as home and as the first navigate target.
            document.Root.Add(new XElement("browser",
                new XElement("home", url),  //Defaultní URL nastavené hned po zobrazení okna (pokud není navigate)
                new XElement("navigate", new XElement("url", url)),
                new XElement("addressBar",
                        new XAttribute("visualStyle", 2),
                        new XAttribute("visible", 1),
                        new XAttribute("buttonHome", 0),
                        new XAttribute("buttonBack", 1),
                        new XAttribute("buttonForward", 1),
                        new XAttribute("buttonRefresh", 0),
                        new XAttribute("addressBoxDisabled", 1),
                        new XAttribute("addressBox", 1)),
                new XElement("zoom", "80")
                ));

            Logger.Result(
                new LoggerParams("xml", document.Root.ToString())
                );
            // Returns the root text without an XML declaration, and that text is what gets written
            // to the file.
            return document.Root.ToString();
        }


        public bool ShowBrowser(string parentForm, string url)
        {
            var time = Logger.MethodAndTrace();
            try
            {
                //nastavím základní konfiguraci browseru
                var config = GenerujConfig(parentForm, url);

                //uložím config do souboru
                string configFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "valvivex.nia.xml");
                // The file name is fixed, so each call overwrites the previous config in the temp
                // folder.
                System.IO.File.WriteAllText(configFile, config);

                //VALVIVEXBrowserLoader adresář
                string currentDir = Process.GetCurrentProcess().StartInfo.WorkingDirectory;
                // With no working directory, the loader is looked for beside the first
                // command-line argument, or beside the second when there is one; host.exe
                // C:\Mod\lib.dll gives C:\Mod.
                if (currentDir.IsNullOrEmpty())
                {
                    var cmd = Environment.GetCommandLineArgs();
                    if (cmd.Length > 0)
                    {
                        currentDir = System.IO.Path.GetDirectoryName(cmd[0]);
                        if (cmd.Length > 1)
                            currentDir = System.IO.Path.GetDirectoryName(cmd[1]);
                    }
                }
                else
                {
                    // A non-empty working directory is shown to the user and then used as the
                    // loader folder.
                    MessageBox.Show("WorkingDirectory: " + currentDir);
                }

                string VALVIVEXBrowserLoaderFile = System.IO.Path.Combine(currentDir, "VALVIVEXBrowserLoader.exe");
                //Test jestli je VALVIVEXBrowserLoader dostupný
                if (!System.IO.File.Exists(VALVIVEXBrowserLoaderFile))
                {
                    ErrorMessage = "Cesta k VALVIVEXBrowserLoaderu nenalezena ('" + VALVIVEXBrowserLoaderFile + "').";
                    MessageBox.Show(ErrorMessage);
                    return false;
                }

                ProcessStartInfo startInfo = null;
                try
                {
                    // The config path follows -path with no space and is quoted, so a path with
                    // spaces stays one argument, e.g. -path"C:\Temp\valvivex.nia.xml".
                    startInfo = new ProcessStartInfo
                    {
                        Arguments = "-path\"" + configFile + "\"",
                        FileName = VALVIVEXBrowserLoaderFile,
                        UseShellExecute = true,
                        CreateNoWindow = false,
                        WindowStyle = ProcessWindowStyle.Normal
                    };
                    // With UseShellExecute true, Process.Start can return null when no new process
                    // is started. Process.Id below would then throw, and the outer catch logs the
                    // error and returns false.
                    this.Process = Process.Start(startInfo);
                }
                catch (SecurityException secExc)
                {
                    try
                    {
                        // The retry differs only in the runas verb, which asks the shell to start
                        // the loader elevated.
                        startInfo = new ProcessStartInfo
                        {
                            Arguments = "-path\"" + configFile + "\"",
                            FileName = VALVIVEXBrowserLoaderFile,
                            UseShellExecute = true,
                            CreateNoWindow = false,
                            Verb = "runas",
                            WindowStyle = ProcessWindowStyle.Normal
                        };
                        this.Process = Process.Start(startInfo);
                    }
                    catch
                    {
                        ErrorMessage = "Aplikace nemá dostatečné oprávnění ke spuštění VALVIVEXBrowserLoaderu.";
                        // The message keeps the first SecurityException's detail, not the error
                        // from the elevated retry.
                        ErrorMessage += Environment.NewLine + "Detail: " + secExc.Message;
                        return false;
                    }
                }
                catch (Exception exc)
                {
                    ErrorMessage = "Nepodařilo se spustit VALVIVEXBrowserLoader.";
                    ErrorMessage += Environment.NewLine + "Detail: " + exc.Message;
                    return false;
                }

                Logger.ResultAndTrace(time
                    , new LoggerParams("ProcessID", this.Process.Id)
                    );
                return true;
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, false);
                return false;
            }
        }

        public bool IsBrowserShow()
        {
            if (this.Process == null)
            {
                ErrorMessage = "VALVIVEXBrowserLoader nebyl spuštěn.";
                return false;
            }
            try
            {
                // GetProcessById throws ArgumentException when no process with that id is running,
                // and that becomes false. A running process returns true without further checks.
                Process p = Process.GetProcessById(Process.Id);
                return true;
            }
            catch (ArgumentException ex)
            {
                return false;
            }
        }
    }
}
