using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Updates.Tests
{
    /// <summary>conftool.exe run as a program (its window under Xvfb), its log written with -o.</summary>
    public class ConfToolTests
    {
        private static string Run(string args, out int? exitCode)
        {
            string log = Path.Combine(Packages.TempDir(), "conftool.log");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conftool.exe");
            var start = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} -o \"{2}\"", exe, args, log)) { UseShellExecute = false };
            using (Process process = Process.Start(start))
            {
                string text = "";
                for (int i = 0; i < 300 && !text.Contains("Program ukon"); i++)
                {
                    Thread.Sleep(100);
                    if (File.Exists(log))
                        using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.GetEncoding(1250)))
                            text = reader.ReadToEnd();
                }
                // A failed run keeps its log window open (Application.Run); a good one ends.
                exitCode = process.WaitForExit(1500) ? process.ExitCode : (int?)null;
                if (exitCode == null) process.Kill();
                return text;
            }
        }

        [Fact]
        public void UnknownCommandPrintsUsageAndKeepsTheLogWindowOpen()
        {
            int? exitCode;
            string log = Run("bogus", out exitCode);

            Assert.Contains("CHYBA: Špatné parametry na příkazové řádce", log);
            Assert.Contains("conftool.exe setshare shareName", log);
            Assert.Null(exitCode);
        }

        [Fact]
        public void UacFixWithoutTheProgramIsAnApplicationError()
        {
            int? exitCode;
            string log = Run("uacfix", out exitCode);

            Assert.Contains("CHYBA: Aplikace PC DOKTOR neni nainstalovana", log);
            Assert.DoesNotContain("Špatné parametry", log);
            Assert.Null(exitCode);
        }

        [Fact]
        public void MisdirWithoutTheProgramInTheRegistryEndsWell()
        {
            int? exitCode;
            string log = Run("misdir", out exitCode);

            Assert.Contains("Nepodarilo se otevrit registr.", log);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void SetShareCreatesTheFolderThenReachesWmi()
        {
            string folder = Path.Combine(Packages.TempDir(), "dialogup");
            int? exitCode;
            string log = Run("setshare dialogup \"" + folder + "\"", out exitCode);

            Assert.True(Directory.Exists(folder));
            Assert.Contains("Vytvářím sdílenou složku dialogup", log);
            Assert.Contains("CHYBA: ", log); // WMI (System.Management) does not run under Mono
            Assert.Null(exitCode);
        }

        [Fact]
        public void RemoteSupportStartsTheGivenProgram()
        {
            string marker = Path.Combine(Packages.TempDir(), "started");
            string script = marker + ".sh";
            File.WriteAllText(script, "#!/bin/sh\ntouch \"" + marker + "\"\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            int? exitCode;
            Run("remotesupport \"" + script + "\"", out exitCode);

            Assert.Equal(0, exitCode);
            for (int i = 0; i < 50 && !File.Exists(marker); i++) Thread.Sleep(100);
            Assert.True(File.Exists(marker));
        }
    }
}
