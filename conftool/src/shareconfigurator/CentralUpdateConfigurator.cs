/*
 * Provides the command-line entry point that parses arguments, dispatches a command to share,
 * folder-rights, virtualisation-cleanup or process-restart routines, and reports every step
 * through Trace. Main attaches a log window and a console listener, plus a file listener when -o
 * is given. It splits the arguments into dash switches with their values and positional words,
 * then dispatches on the first positional word, or on the executable's own file name when there
 * are none. SetShare and DelShare pick ConfTool9x or ConfToolNt by OS platform. Exceptions map to
 * return codes -3, -2 and -1 by type, and on any failure the log window stays open until the user
 * closes it.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Management;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Net;
using System.Text;
using conftool;

namespace shareconfigurator
{
  class CentralUpdateConfigurator
  {
    /// <summary>
    /// Parser state: Option means the previous argument was a switch, so the current one is taken
    /// as its value.
    /// </summary>
    private enum State
    {
      Option,
      Parametr
    }

    static private void PrintUsage()
    {
      Trace.WriteLine("");
      Trace.WriteLine("vytvoreni sdilene slozky");
      Trace.WriteLine("conftool.exe setshare shareName jmeno_svazku adresar_ktery_se_ma_sdilet");
      Trace.WriteLine("\tpriklad: conftool.exe setshare dialogup \"c:\\program files\\nordvale\"");
      Trace.WriteLine("");
      Trace.WriteLine("zruseni sdilene slozky");
      Trace.WriteLine("conftool.exe delshare shareName");
      Trace.WriteLine("\tpriklad: conftool.exe delshare dialogup");
      Trace.WriteLine("");
      Trace.WriteLine("nastaveni prav na NORDVALE");
      Trace.WriteLine("conftool.exe misdir");
      Trace.WriteLine("\tpriklad: conftool.exe misdir");
      Trace.WriteLine("");
      Trace.WriteLine("ukončení programu TeamViewer");
      Trace.WriteLine("conftool.exe remotesupport");
      Trace.WriteLine("\tpriklad: conftool.exe remotesupport");
    }

    static private void DelShare(string shareName)
    {
      Trace.WriteLine("Mažu sdílenou složku " + shareName + " ...");
      // Win32Windows identifies the 9x family, and every other platform is sent to the NT
      // implementation.
      if (Environment.OSVersion.Platform == PlatformID.Win32Windows)
        ConfTool9x.DelShare(shareName);
      else
        ConfToolNt.DelShare(shareName);
      Trace.WriteLine("... složka smazána");
    }

    static private void SetShare(string shareName, string folderPath)
    {
      // Trims once here so that "C:\App\" becomes "C:\App" for the existence check, the log line
      // and the platform call alike.
      folderPath = folderPath.TrimEnd(new char[] { '\\' });

      Trace.WriteLine("Vytvářím sdílenou složku " + shareName + " v adresáři \"" + folderPath + "\" ...");
      // CreateDirectory also creates any missing parent folders, so a deep new path works in one
      // call.
      if (!Directory.Exists(folderPath)) Directory.CreateDirectory(folderPath);

      if (Environment.OSVersion.Platform == PlatformID.Win32Windows)
        ConfTool9x.SetShare(shareName, folderPath);
      else
        ConfToolNt.SetShare(shareName, folderPath);

      Trace.WriteLine("Složka vytvořena...");
    }

    /// <summary>
    /// Reads the install path from HKLM and throws ApplicationException if it is missing. If the
    /// per-user VirtualStore holds data.m, it treats file virtualisation as active. It then fixes
    /// the folder rights, moves every virtualised file into a sibling ".virtual" folder, copies the
    /// .m and .mbj files back into the install folder and overwrites the DLL with a downloaded
    /// copy. In all cases it then deletes the per-user virtualised registry tree if that tree
    /// exists.
    /// </summary>
    static private void UacFix()
    {
      string appPath = null;
      using (RegistryKey setupKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DIALOG MIS LTD.\\PC DOKTOR\\SetupSettings", false))
        if (setupKey != null)
        {
          appPath = setupKey.GetValue("ApplicationPath") as string;
          // A trailing backslash is normalised to exactly one, for example "C:\Prog" or
          // "C:\Prog\\" both become "C:\Prog\", so later paths are built by plain concatenation.
          if (appPath != null)
            appPath = appPath.TrimEnd(new char[] { '\\' }) + "\\";
        }
      if (appPath == null) 
        throw new ApplicationException("Aplikace PC DOKTOR neni nainstalovana");

      string targetMsmws002 = appPath + "msmws002.dll";
      string localApp = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
      string virtDir;
      // Only the "(x86)" text in the install path chooses between the two VirtualStore roots; the
      // subfolder beneath the root is fixed and is not derived from appPath.
      if(!appPath.ToLower().Contains("(x86)"))
        virtDir = localApp.TrimEnd(new char[] { '\\' }) + "\\VirtualStore\\Program Files\\Dialog MIS\\";
      else
        virtDir = localApp.TrimEnd(new char[] { '\\' }) + "\\VirtualStore\\Program Files (x86)\\Dialog MIS\\";
      string testFile = virtDir + "data.m";
      // The backup sits next to the install folder, so "C:\Apps\Prog\" gives
      // "C:\Apps\Prog.virtual\".
      string virtDirBackup = appPath.TrimEnd(new char[] { '\\' }) + ".virtual\\";

      Trace.WriteLine("Program nainstalovan do " + targetMsmws002);
      Trace.WriteLine("targetMsmws002: " + targetMsmws002);
      Trace.WriteLine("localApp: " + localApp);
      Trace.WriteLine("virtDir: " + virtDir);
      Trace.WriteLine("testFile: " + testFile);
      Trace.WriteLine("virtDirBackup: " + virtDirBackup);

      if (File.Exists(testFile))
      {
        Trace.WriteLine("Virtualizace zapnuta, existuje " + testFile);

        Trace.WriteLine("Nastavuji spravna prava na slozce \"nordvale\"");
        // SetSolnenixRights reads the install path from the registry again and, on NT, appends the
        // Users entry to that folder.
        SetSolnenixRights();

        if (!Directory.Exists(virtDirBackup))
        {
          Trace.WriteLine("Vytvarim zalozni slozku " + virtDirBackup);
          Directory.CreateDirectory(virtDirBackup );
        }

        DirectoryInfo virtDirInfo = new DirectoryInfo(virtDir);
        foreach (FileInfo fi in virtDirInfo.GetFiles())
        {
          Trace.WriteLine("Presouvam " + fi.FullName + " do " + virtDirBackup + fi.Name);
          // FileInfo.MoveTo throws IOException if a file with the same name is already in the
          // backup folder, for example one left there by an earlier run.
          fi.MoveTo(virtDirBackup + fi.Name);
        }

        DirectoryInfo virtDirBackupInfo = new DirectoryInfo(virtDirBackup);
        // This scans the whole backup folder, so files from earlier runs that match the extensions
        // are copied back as well.
        foreach (FileInfo fi in virtDirBackupInfo.GetFiles())
        {
          switch(fi.Extension.ToLower())
          {
              case ".m" :
              case ".mbj" :
              {
                string dest = appPath + fi.Name;
                if (File.Exists(dest))
                {
                  // The GUID suffix makes every backup name unique, so repeated runs never collide
                  // on the set-aside file.
                  string destBackup = dest + ".virtbackup" + Guid.NewGuid().ToString();
                  Trace.WriteLine("Zalohuji mrtvou databazi " + dest + " do " + destBackup);
                  File.Move(dest, destBackup);
                }
                Trace.WriteLine("Kopiruji virtualizovanou databazi " + fi.FullName + " do " + dest);
                // CopyTo does not overwrite, which works because any existing destination was
                // moved away just above.
                fi.CopyTo(dest);
                break;
              }
              default:
                break;
          }
        }

        Trace.WriteLine("Instaluji novou msmws002.dll do " + targetMsmws002);
        WebRequest req = WebRequest.Create("http://www.nordvale.example/download/msmws002.dll");
        // The response is streamed in 1024-byte chunks until Read returns 0, and File.Create
        // truncates any existing file at the target first.
        using(Stream webMsmws002Stream = req.GetResponse().GetResponseStream())
        {
          byte[] buffer = new byte[1024];
          int len;
          using(FileStream outMsmws002FileStream = File.Create(targetMsmws002))
            while(0 < (len = webMsmws002Stream.Read(buffer, 0, buffer.Length)))
              outMsmws002FileStream.Write(buffer, 0, len);
        }
      }
      else
        Trace.WriteLine("Virtualizace souboru netvori problem na tomto pocitaci.");
        
      string valBasePath;
      // The same "(x86)" test selects the Wow6432Node branch of the per-user virtualised registry.
      if (!appPath.ToLower().Contains("(x86)"))
        valBasePath = "Software\\Classes\\VirtualStore\\MACHINE\\SOFTWARE\\DIALOG MIS LTD.";
      else
        valBasePath = "Software\\Classes\\VirtualStore\\MACHINE\\SOFTWARE\\Wow6432Node\\DIALOG MIS LTD.";
      using (RegistryKey softKey = Registry.CurrentUser.OpenSubKey(valBasePath, false))
      {
        if (softKey != null)
        {
          Trace.WriteLine("Mazu reg key HKEY_CURRENT_USER\\" + softKey.Name);
          // The handle is closed before the tree is deleted; the using block's later Dispose on
          // the closed key has no further effect.
          softKey.Close();
          Registry.CurrentUser.DeleteSubKeyTree(valBasePath);
        }
        else
          Trace.WriteLine("Virtualizace registru netvori problem na tomto pocitaci.");
      }
      Trace.WriteLine("Hotovo...");
    }

    /// <summary>
    /// Unlike UacFix, a missing key or path value is only logged here and does not throw, and
    /// rights are changed only on Win32NT.
    /// </summary>
    static private void SetSolnenixRights()
    {
      using (RegistryKey setupKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DIALOG MIS LTD.\\PC DOKTOR\\SetupSettings", false))
        if (setupKey != null)
        {
          string appPath = setupKey.GetValue("ApplicationPath") as string;
          if (appPath != null)
          {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
              ConfToolNt.SetSolnenixFolderRights(appPath);
              Trace.WriteLine("Prava na slozce " + appPath + " uspesne nastavena.");
            }
            else
            {
              Trace.WriteLine("Na Windows 9x neni nutne prava nastavovat");
            }
          }
          else
          {
            Trace.WriteLine("Neni uvedena cesta, kde je program nainstalovan");
          }
        }
        else
        {
          Trace.WriteLine("Nepodarilo se otevrit registr.");
        }

    }

    /// <summary>
    /// Windows Forms requires the single-threaded apartment for the log window shown below.
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
      int retCode = 0;

      TraceLogWindow logWindow = new TraceLogWindow();
      // The window is shown before parsing so that all trace output lands in it, but it only runs
      // a message loop at the end when the command failed.
      logWindow.Show();
      try
      {
        Trace.Listeners.Add(new TextWriterTraceListener(logWindow.Writer));
        Trace.Listeners.Add(new ConsoleTraceListener());

        State state = State.Parametr;

        StringCollection nakedParameter = new StringCollection();
        string prevParameter = null;
        StringDictionary optionParameters = new StringDictionary();
        foreach(string parameter in args)
        {
          switch(state)
          {
            case State.Option:
              // prevParameter is the switch, so the arguments "-o log.txt setshare x y" give
              // optionParameters["-o"] = "log.txt" and the positional words setshare, x, y. A
              // switch given as the last argument never receives a value and is dropped.
              optionParameters[prevParameter.ToLower().Trim()] = parameter;
              state = State.Parametr;
              break;
            default:
              // Only words of exactly two characters that start with '-' are switches; "-out" or
              // "--o" are kept as positional words.
              if (parameter.Length == 2 && parameter.StartsWith("-"))
                state = State.Option;
              else
                nakedParameter.Add(parameter);
              break;
          }
          prevParameter = parameter;
        }

        if (optionParameters.ContainsKey("-o"))
        {
          // The append argument is false, so an existing log file is overwritten; AutoFlush writes
          // every trace line out immediately.
          StreamWriter writer = new StreamWriter(optionParameters["-o"], false, Encoding.GetEncoding(1250));
          writer.AutoFlush = true;
          Trace.Listeners.Add(new TextWriterTraceListener(writer));
        }

        if (nakedParameter.Count > 0) 
          switch (nakedParameter[0].ToLower())
          {
            case "remotesupport":
              if (nakedParameter.Count < 2) throw new ArgumentException("setshare vyzaduje dalsi dva povinne parametry cestu k teamvieweru, ktery je treba spustit a carkou oddeleny seznam pid, ktery je treba kill");

              string teamViewerPath = nakedParameter[1];
              int[] killPidArray = new int[] { };
              if (nakedParameter.Count > 2)
              {
                string killPidArrayStr = nakedParameter[2];
                // Any third argument containing "findprocesses", in any case, replaces the PID
                // list with the IDs of running processes found by the two names searched below.
                if (killPidArrayStr.ToLower().Contains("findprocesses"))
                {
                  Process[] teamViewerProcesses = Process.GetProcessesByName("TeamViewer");
                  List<int> pidList = new List<int>();
                  foreach (Process p in teamViewerProcesses)
                    pidList.Add(p.Id);

                  Process[] teamViewerServiceProcesses = Process.GetProcessesByName("TeamViewer_Service");
                  foreach (Process p in teamViewerServiceProcesses)
                    pidList.Add(p.Id);

                  killPidArray = new int[pidList.Count];
                  // An empty list is left as the zero-length array created just above.
                  if(pidList.Count > 0)
                    pidList.CopyTo(killPidArray);
                }
                else
                {
                  string[] killPidArrayStrArr = killPidArrayStr.Split(new char[] { ',' });
                  // "120, 348" gives {120, 348}, because surrounding spaces are accepted. An empty
                  // or non-numeric item such as "12,,34" throws FormatException, which Main
                  // reports with code -1.
                  killPidArray = Array.ConvertAll<string, int>(killPidArrayStrArr, Convert.ToInt32);
                }
              }
              StartRemoteSupport(teamViewerPath, killPidArray);
              break;
            case "misdir":
              SetSolnenixRights();
              break;
            case "setshare":
              // Exactly three positional words are needed (the command, the share name and the
              // folder); extra words are rejected, not ignored.
              if (nakedParameter.Count != 3) throw new ArgumentException("setshare vyzaduje dalsi dva povinne parametry jmeno sdileneho svazku a adresar");
              string shareName = nakedParameter[1];
              string folderPath = nakedParameter[2];

              SetShare(shareName, folderPath);
              break;
            case "delshare":
              if (nakedParameter.Count != 2) throw new ArgumentException("delshare vyzaduje povinny parametr jmeno sdileneho svazku");
              string delShareName = nakedParameter[1];

              DelShare(delShareName);
              break;
            case "uacfix":
              UacFix();
              break;
            default:
              throw new ArgumentException("neznamy prikaz akceptovany prikazy setshare nebo delshare");
          }
        else
        {
          // With no positional words, the executable's own name selects the action, so a copy
          // named "UacFix.exe" runs UacFix. Its errors are only logged and it waits for Enter,
          // leaving the return code at 0.
          string exeName = Path.GetFileNameWithoutExtension(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath).ToLower();
          switch (exeName)
            {
              case "uacfix":
                try{
                  UacFix();
                } catch(Exception ex){
                  Trace.WriteLine(ex.ToString());
                }finally{
                  Trace.WriteLine("Stisknete Enter...");
                  Console.ReadLine();
                }
                break;
              default:
                throw new ArgumentException("vyzadovan prikaz setshare nebo delshare");
            }
        }
      }
      catch (ArgumentException ae_)
      {
        Trace.WriteLine("CHYBA: Špatné parametry na příkazové řádce");
        Trace.WriteLine(ae_.Message);
        PrintUsage();
        Trace.WriteLine("");
        Trace.WriteLine(ae_.StackTrace);
        // Argument errors also print the usage text, while the codes -2 and -1 distinguish
        // application failures from any other exception.
        retCode = -3;
      }
      catch (ApplicationException ex)
      {
        Trace.WriteLine("CHYBA: " + ex.Message);
        if (ex.InnerException != null)
        {
          Trace.WriteLine(ex.InnerException.GetType().Name + ": " + ex.InnerException.Message);
          Trace.WriteLine("");
          Trace.WriteLine(ex.InnerException.StackTrace);
        }
        retCode = -2;
      }
      catch (Exception e_)
      {
        Trace.WriteLine("CHYBA: " + e_.GetType().Name + ": " + e_.Message);
        Trace.WriteLine("");
        Trace.WriteLine(e_.StackTrace);
        retCode = -1;
      }

      Trace.WriteLine("");
      Trace.WriteLine("Program ukončen...");
      // Application.Run blocks until the user closes the log window, so the process only returns
      // its failure code after that.
      if(retCode < 0)
        Application.Run(logWindow);

      return retCode;

    }

    /// <summary>
    /// Kills each listed PID, then polls every 500 ms, up to 10 times (about 5 seconds), until the
    /// process can no longer be found. After that it launches the given path through the shell.
    /// Failures for a single PID are swallowed so the remaining PIDs and the launch still run; a
    /// failure outside that loop is logged and rethrown to Main.
    /// </summary>
    private static void StartRemoteSupport(string teamViewerPath, int[] killPidArray)
    {
      try
      {
        foreach(int pid in killPidArray)
          try
          {
            try
            {
              Process process = Process.GetProcessById(pid);
              if (process != null)
              {
                process.Kill();
                for (int i = 0; i < 10; i++)
                {
                  System.Threading.Thread.Sleep(500);
                  try
                  {
                    Process tryProcess = Process.GetProcessById(pid);
                    if (tryProcess == null)
                      break;
                  }
                  catch
                  {
                    // GetProcessById throws once no process with that ID is running, which ends
                    // the wait early.
                    break;
                  }
                }
              }
            }
            catch
            {
            }
          }
          catch (Exception ex)
          {
            Trace.WriteLine(ex.ToString());
          }

        ProcessStartInfo pi = new ProcessStartInfo(teamViewerPath);
        pi.UseShellExecute = true;
        Process.Start(pi);
      }
      catch (Exception ex)
      {
        Trace.WriteLine(string.Format("exe:{0} pids:{1} ex:{2}", teamViewerPath, Convert.ToString(killPidArray), ex.ToString()));
        throw;
      }
    }

  }
}
