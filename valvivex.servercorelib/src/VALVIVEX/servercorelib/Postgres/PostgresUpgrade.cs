using valvivex.lib;
using PostgresSchemaUpgrade.DbScema;
using PostgresSchemaUpgrade.Services;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;

namespace valvivex.servercorelib.Postgres
{
    public class PostgresUpgrade
    {
        /// <summary>
        /// Trace switch named after the class in lower case; the default value "1" makes it enabled
        /// unless configuration overrides it.
        /// </summary>
        private static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(PostgresUpgrade).Name.ToLowerInvariant(), String.Format("Protokoluje rozhraní {0}", typeof(PostgresUpgrade)), "1");

        /// <summary>
        /// Reads PG_VERSION from the data directory as ASCII. Content such as "9.6" gives true,
        /// while "12" or a missing, empty or whitespace-only file gives false. Callers run it again
        /// after a migration, so the answer describes whichever directory is in place at that
        /// moment.
        /// </summary>
        public static bool IsPgMigrationNeeded(string pgsqlDir)
        {
            var pgverFile = Path.Combine(pgsqlDir, "PG_VERSION");
            var retVal = false;
            if (File.Exists(pgverFile))
            {
                var pgver = File.ReadAllText(pgverFile, Encoding.ASCII);
                if (!String.IsNullOrWhiteSpace(pgver) && pgver.StartsWith("9"))
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Handles one migration request; id only tags the result element.
        /// OperationCanceledException is rethrown so cancellation reaches the caller. Any other
        /// failure is logged and stored in the element's exception attribute instead of
        /// propagating. The finally block reads PG_VERSION again, so isMigrationNeeded describes
        /// the directory left after success, failure or rollback.
        /// </summary>
        public static void PerformMigrationIfNeeded(TraceSource trace, IValvivexServerConfig2 valvivexServerConfig, int id, System.Threading.CancellationToken ct)
        {
            Logger.WriteToLog(ssIntf, String.Format("+PerformMigrationIfNeeded"));
            var pgsqlDir = Path.Combine(valvivexServerConfig.ResolveValvivexServerRootDir(), "data", "pgsql");

            // With XmlResolver set to null, the document never resolves external resources.
            var doc = new XmlDocument() { XmlResolver = null }; ;
            doc.AppendChild(doc.CreateElement("result"));            
            doc.DocumentElement.SetAttribute("id", XmlConvert.ToString(id));
            try
            {
                //Otestuje zda je potřeba provést migraci PostgreSQL
                var needsMigration = IsPgMigrationNeeded(pgsqlDir);

                if (needsMigration)
                {                 
                    PerformMigration(trace, valvivexServerConfig, pgsqlDir, ct);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception exc)
            {
                Logger.WriteToLog(ssIntf, String.Format("PerformMigrationIfNeeded|Exception|{0}", exc));
                doc.DocumentElement.SetAttribute("exception", exc.Message);
            }
            finally
            {                
                var needsMigration = IsPgMigrationNeeded(pgsqlDir);
                doc.DocumentElement.SetAttribute("isMigrationNeeded", XmlConvert.ToString(needsMigration));
            }
            Logger.WriteToLog(ssIntf, String.Format("-PerformMigrationIfNeeded"));
        }


        /// <summary>
        /// Replays a plain-SQL dump with psql against the postgres database on 127.0.0.1. Because
        /// -w never prompts for a password, authentication has to succeed without one. Standard
        /// output and error are read asynchronously into the trace, so psql cannot block on a full
        /// pipe. The method returns once psql exits, or tries to kill it and throws
        /// OperationCanceledException on cancellation.
        /// </summary>
        internal static void PgRestoreAll(CancellationToken cancellationToken, IValvivexServerConfig2 config, TraceSource trace, string backupFile)
        {
            var port = config.ResolvePostgressPort();

            var dirHelper = new DirectoryHelper(config.ResolveValvivexServerRootDir());

            var process = new Process();
            var startInfo = process.StartInfo;
            startInfo.Arguments = $"-h 127.0.0.1 -p {port} -U valvivex -w -d postgres -f \"{backupFile}\"";
            startInfo.CreateNoWindow = true;
            startInfo.LoadUserProfile = false;
            startInfo.UseShellExecute = false;
            startInfo.FileName = dirHelper.GetPostgresBinPath(@"psql.exe");
            startInfo.WorkingDirectory = dirHelper.GetTempDir();
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.StandardErrorEncoding = Encoding.Default;
            startInfo.StandardOutputEncoding = Encoding.Default;
            trace.TraceInformation(startInfo.FileName);
            trace.TraceInformation(startInfo.WorkingDirectory);
            trace.TraceInformation(startInfo.Arguments);

            process.ErrorDataReceived += (sender, e) =>
            {
                trace.TraceInformation("|ERR|" + e.Data);
            };
            process.OutputDataReceived += (sender, e) =>
            {
                trace.TraceInformation("|OUT|" + e.Data);
            };


            process.Start();
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();

            // The event is set from the Exited handler, which is raised only because
            // EnableRaisingEvents is true.
            var exitedEvent = new System.Threading.ManualResetEvent(false);
            process.EnableRaisingEvents = true;
            process.Exited += (sender, e) =>
            {
                exitedEvent.Set();
            };

            // WaitAny returns as soon as the token is cancelled or the process exits; the token is
            // checked directly afterwards, so the returned index is not needed.
            var waitHandleIndex = WaitHandle.WaitAny(new[] { cancellationToken.WaitHandle, exitedEvent });
            if (cancellationToken.IsCancellationRequested)
            {
                // Kill can throw, for example when the process has already exited; that is only
                // traced, so the cancellation exception below is still thrown.
                try
                {
                    process.Kill();
                }
                catch (Exception exc)
                {
                    System.Diagnostics.Trace.WriteLine(exc.ToString());
                }
                cancellationToken.ThrowIfCancellationRequested();
            }
        }

        private static void PerformMigration(TraceSource trace, IValvivexServerConfig2 valvivexServerConfig, string pgsqlDir, CancellationToken ct)
        {
            Logger.WriteToLog(ssIntf, String.Format("+PerformMigration"));

            //Provede dump starcyh databází pg_dump
            string backupFile = PgDumpAll(ct, valvivexServerConfig, trace);

            // Without a dump file nothing is stopped or moved, and the old data stays where it
            // was.
            if (File.Exists(backupFile))
            {
                var service = new PostgresControlService(valvivexServerConfig.ResolveValvivexServerRootDir(), valvivexServerConfig.ResolvePostgressPort(), valvivexServerConfig.GetPostgresSuperUserPassword());
                //Move původnho adresáře data do dočastného  
                var pgsqlDirectory = Path.GetDirectoryName(backupFile);
                // The old directory is named after the dump without its extension and sits next to
                // it under data, so pgdump9-<timestamp>.sql keeps the old cluster in
                // data\pgdump9-<timestamp>; each run therefore gets its own backup directory.
                var baseName = Path.GetFileNameWithoutExtension(backupFile);
                var oldDataDir = Path.Combine(pgsqlDirectory, baseName);

                bool moveSucceeded = false;

                // Makes up to three attempts. Each attempt stops the server twice with a 500 ms
                // pause and then tries the move. A failed move goes on to the next attempt and a
                // successful one breaks out. If all three fail, moveSucceeded stays false, nothing
                // is started or restored, and the dump file and the unmoved pgsql directory
                // remain.
                for (int i = 0; i < 3; i++)
                {
                    Logger.WriteToLog(ssIntf, "PerformMigration|Stopping");
                    service.Stop();
                    Logger.WriteToLog(ssIntf, "PerformMigration|Stopped");


                    System.Threading.Thread.Sleep(500);

                    Logger.WriteToLog(ssIntf, "PerformMigration|Stopping again");
                    service.Stop();
                    Logger.WriteToLog(ssIntf, "PerformMigration|Stopping again finished");
                    //pg_ctl.exe doesn't wait for stop of services

                    try
                    {
                        Logger.WriteToLog(ssIntf, $"PerformMigration|Move DIR: {pgsqlDirectory} -> {baseName}");
                        System.IO.Directory.Move(pgsqlDir, oldDataDir);
                        Logger.WriteToLog(ssIntf, $"PerformMigration|Move ok");
                        moveSucceeded = true;
                    }
                    catch (Exception exc)
                    {
                        Logger.WriteToLog(ssIntf, $"PerformMigration|Move failed|{exc}");
                        continue;
                    };
                    break;
                }
               
                if (moveSucceeded)
                {
                    //move succeded
                    //do not dispose the service here!

                    try
                    {
                        //Spuštění databáze postgresql nové verze
                        Logger.WriteToLog(ssIntf, "PerformMigration|Starting server");
                        // The server has to be running before PgRestoreAll, because psql connects
                        // to it over the configured port.
                        service.Start(ct);

                        //Provede import na nove verzi databáze z/ pg_dump
                        Logger.WriteToLog(ssIntf, "PerformMigration|PgRestoreAll");
                        PgRestoreAll(ct, valvivexServerConfig, trace, backupFile);
                    }
                    catch (Exception exc2)
                    {
                        //try rollback in case of any error
                        Logger.WriteToLog(ssIntf, String.Format("PerformMigration|Exception|{0}", exc2));
                        Logger.WriteToLog(ssIntf, $"PerformMigration|Deleting DIR: {oldDataDir} ");
                        // The rollback repeats the double stop used above, deletes any data\pgsql
                        // directory now present and moves the saved directory back. If one of
                        // these steps throws, that exception replaces exc2 on the way out.
                        service.Stop();
                        System.Threading.Thread.Sleep(500);
                        service.Stop();
                        if (System.IO.Directory.Exists(pgsqlDir))
                            System.IO.Directory.Delete(pgsqlDir, true);
                        Logger.WriteToLog(ssIntf, $"PerformMigration|Reverse DIR: {baseName} -> {pgsqlDirectory}");
                        System.IO.Directory.Move(oldDataDir, pgsqlDir);
                        // A cancellation during start or restore also goes through this rollback
                        // before its OperationCanceledException is rethrown to
                        // PerformMigrationIfNeeded, which lets it propagate.
                        throw;
                    }

                    //Aktualizuje schema service databáze
                    Logger.WriteToLog(ssIntf, "PerformMigration|UpdateServiceSchema");
                    // The schema update runs only after a successful start and restore; after a
                    // rollback the original exception is passed on instead.
                    SchemaUpdater.UpdateServiceSchema(valvivexServerConfig, null);
                    Logger.WriteToLog(ssIntf, "PerformMigration|done");

                }
            }

            Logger.WriteToLog(ssIntf, "-PerformMigration");

        }


        /// <summary>
        /// Dumps all databases into data\pgdump9-yyyyMMddHHmmss.sql under the server root. The same
        /// path is returned whether or not a file is left there.
        /// </summary>
        private static string PgDumpAll(CancellationToken cancellationToken, IValvivexServerConfig2 config, TraceSource trace)
        {
            // The time is local and formatted with the invariant culture, so a run at 14:05:09
            // ends the name in 140509.sql. A file of the same name, written within the same
            // second, is deleted first.
            var date = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            var filename = String.Format(@"pgdump9-{0}.sql", date);               
            var fileFullPath = Path.Combine(config.ResolveValvivexServerRootDir(), "data",  filename);
            if (File.Exists(fileFullPath))
                File.Delete(fileFullPath);

            var port = config.ResolvePostgressPort();
            var dirHelper = new DirectoryHelper(config.ResolveValvivexServerRootDir());

            var process = new Process();
            
            var startInfo = process.StartInfo;
            // -l postgres names the database pg_dumpall connects to, -v makes it report progress
            // on the traced stderr, -w forbids a password prompt, and -f writes the script to
            // fileFullPath instead of standard output.
            startInfo.Arguments = $"-h 127.0.0.1 -p {port} -v -U valvivex -w -l postgres -f \"{fileFullPath}\"";
            startInfo.CreateNoWindow = true;
            startInfo.LoadUserProfile = false;
            startInfo.UseShellExecute = false;
            startInfo.FileName = dirHelper.GetPostgresBinPath(@"pg_dumpall.exe");
            startInfo.WorkingDirectory = dirHelper.GetTempDir();
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.StandardErrorEncoding = Encoding.Default;
            startInfo.StandardOutputEncoding = Encoding.Default;
            trace.TraceInformation(startInfo.FileName);
            trace.TraceInformation(startInfo.WorkingDirectory);
            trace.TraceInformation(startInfo.Arguments);
            Trace.WriteLine($"startInfo|{startInfo.FileName}|{startInfo.Arguments}|{startInfo.WorkingDirectory}");

            process.ErrorDataReceived += (sender, e) =>
            {
                trace.TraceInformation("|ERR|" + e.Data);
                System.Diagnostics.Trace.WriteLine("|ERR|" + e.Data);
            };
            process.OutputDataReceived += (sender, e) =>
            {
                trace.TraceInformation("|OUT|" + e.Data);
                System.Diagnostics.Trace.WriteLine("|OUT|" + e.Data);
            };


            process.Start();
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();

            var exitedEvent = new System.Threading.ManualResetEvent(false);
            process.EnableRaisingEvents = true;
            process.Exited += (sender, e) =>
            {
                exitedEvent.Set();
            };

            // Cancellation is handled the same way as in PgRestoreAll: the process is killed if
            // possible and OperationCanceledException is thrown.
            var waitHandleIndex = WaitHandle.WaitAny(new[] { cancellationToken.WaitHandle, exitedEvent });
            if (cancellationToken.IsCancellationRequested)
            {
                try
                {
                    process.Kill();
                }
                catch (Exception exc)
                {
                    System.Diagnostics.Trace.WriteLine(exc.ToString());
                }
                cancellationToken.ThrowIfCancellationRequested();
            }
            // If pg_dumpall failed, the partial file is deleted, so the caller only checks that the
            // file exists.
            process.WaitForExit();
            // ExitCode is valid only after WaitForExit, which also waits for the asynchronous
            // output handlers to finish.
            if (process.ExitCode != 0 && File.Exists(fileFullPath))
                File.Delete(fileFullPath);
            return fileFullPath;
        }

    }
}
