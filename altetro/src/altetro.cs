/*
 * Runs a backup, restore or clone of the server's databases as a background job made of steps that
 * each go through Init, Execute, Commit and, on failure, Rollback. ValvivexArchiver starts the job
 * on a long-running task and sends the steps' trace to an in-memory listener. GetBackupStatus
 * pages progress text out of that listener and reads the task state as running, succeeded, or
 * failed or cancelled. OperationConfig, usually parsed from command-line arguments, chooses the
 * function and derives paths from the archive path and the server root. A backup plan queues a
 * TempBackupDirectoryFiller step and then ArchiverOperation, which packs a manifest file and
 * oa.TemporaryBackupRootDir into a 7z archive written under a .part name and moved into place only
 * on Commit; two ISubOperation classes dump one database with pg_dump and write the manifest XML.
 */
using PostgresSchemaUpgrade.Services;
using SevenZip;
using valvivex.lib;
using valvivex.lib.backup;
using valvivex.servermanager;
using ixberen;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Data;
using System.Threading.Tasks;
using valvivex.servermanager.nt80;

namespace altetro
{
    /// <summary>
    /// The ManifestCreator is built once in the constructor, so every Execute adds subscriptions to
    /// the same document, and WriteXml shows whatever that document holds at the time it is called.
    /// </summary>
    public class ManifestCreatorOperation : ISubOperation
    {
        private IDatabaseCollection databaseInfos;
        private ManifestCreator manifestCreator;
        private IManifestCreatorConfig oa;

        public ManifestCreatorOperation(IManifestCreatorConfig oa, IDatabaseCollection databaseInfos)
        {
            this.oa = oa;
            this.databaseInfos = databaseInfos;
            manifestCreator = new ManifestCreator(oa);
        }

        public string ManifestPath
        {
            get
            {
                return oa.Manifestpath;
            }
        }

        /// <summary>
        /// Calls AddAisSubscription once per name in DbNames, in that order, using the Dbid and Doc
        /// returned by GetManifestForDbName. It then saves the whole document indented to
        /// oa.Manifestpath. With an empty DbNames the document is saved without any subscription
        /// added.
        /// </summary>
        public void Execute(CancellationToken cancellationToken)
        {
            foreach (var aisData in databaseInfos.DbNames.Select(dbName => databaseInfos.GetManifestForDbName(dbName)))
            {
                manifestCreator.AddAisSubscription(aisData.Dbid, aisData.Doc);
            }

            var xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Indent = true;
            xmlWriterSettings.CloseOutput = true;
            // CloseOutput makes disposing the XmlWriter also close the file it opened, so the
            // manifest is complete on disk when Execute returns.
            using (var xml = XmlWriter.Create(oa.Manifestpath, xmlWriterSettings))
            {
                manifestCreator.Doc.Save(xml);
            }
        }

        /// <summary>
        /// Describes the step for Prepare: the type name goes as an attribute of the enclosing op
        /// element, the document's root element is copied under Doc, and the configuration is
        /// written under oa.
        /// </summary>
        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", this.GetType().Name);

            w.WriteStartElement("Doc");
            w.WriteNode(manifestCreator.Doc.DocumentElement.CreateNavigator(), false);
            w.WriteEndElement();

            w.WriteStartElement("oa");
            SerializationToolbox.IManifestCreatorConfigWriteXml(w, oa);
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Dumps one PostgreSQL database with pg_dump in directory format into a subdirectory named
    /// after the database under oa.TemporaryBackupRootDir. The constructor resolves the server root
    /// and port, and Execute runs the external process and turns its outcome into exceptions.
    /// </summary>
    public class PostgresDbBackupOperation : ISubOperation
    {
        /// <summary>
        /// Read once, when the type is first used, and shared by every instance; it reaches pg_dump
        /// only through the PGPASSWORD environment variable.
        /// </summary>
        private static readonly string PgPassword = new ValvivexServerConfig2().GetPostgresSuperUserPassword();

        private string backupDir;
        private string dbName;
        private DirectoryHelper directoryHelper;
        private string pgPort;
        private TraceSource trace;

        /// <summary>
        /// Resolving the server root and the port here makes a missing value throw when the plan is
        /// built, which includes Prepare, rather than when the dump starts. Example: a root of
        /// D:\tmp and database ais1 give the target directory D:\tmp\ais1.
        /// </summary>
        public PostgresDbBackupOperation(TraceSource trace, IPostgresDbBackupConfig oa, string dbName)
        {
            this.trace = trace;

            var backupDir = Path.Combine(oa.TemporaryBackupRootDir, dbName);

            if (backupDir == null)
                throw new ArgumentNullException("Adresář pro zálohu nemá nastavenu hodnotu.", "backupDir");

            var cgmserverRootDir = oa.ResolveValvivexServerRootDir();
            if (cgmserverRootDir == null)
                throw new ArgumentNullException("Nenalezen kořenový adresář CGMSERVERu.", "cgmserverRootDir");

            var pgPort = oa.ResolvePostgressPort();
            if (pgPort == null)
                throw new ArgumentNullException("Nepodařilo se přečíst tcp port serveru postgres.", "pgPort");

            directoryHelper = new DirectoryHelper(cgmserverRootDir);
            this.dbName = dbName;
            this.backupDir = backupDir;
            this.pgPort = pgPort;
        }

        /// <summary>
        /// Starts pg_dump and blocks until it exits or the token is cancelled, whichever comes
        /// first. --no-password makes pg_dump fail instead of prompting when it cannot
        /// authenticate, which matters because no console is attached. --compress=0 writes the dump
        /// files uncompressed.
        /// </summary>
        public void Execute(CancellationToken cancellationToken)
        {
            var process = new Process();
            ProcessStartInfo startInfo = process.StartInfo;
            startInfo.Arguments = string.Format(
                "--format=directory " +
                "--host=127.0.0.1 " +
                "--port={0} " +
                "--verbose " +
                "--username=valvivex " +
                "--no-password " +
                "--compress=0 " +
                "--encoding=utf8 " +
                "--file=\"{1}\" " +
                "\"{2}\"", pgPort, backupDir, dbName
            );
            startInfo.CreateNoWindow = true;
            startInfo.LoadUserProfile = false;
            startInfo.UseShellExecute = false;
            startInfo.EnvironmentVariables["PGPASSWORD"] = PgPassword;
            startInfo.FileName = directoryHelper.GetPostgresBinPath("pg_dump.exe");
            startInfo.WorkingDirectory = directoryHelper.GetTempDir();
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            // Encoding.Default decodes the redirected text with the system ANSI code page on .NET
            // Framework; this affects only the traced messages, while --encoding=utf8 sets the
            // encoding of the dump itself.
            startInfo.StandardErrorEncoding = Encoding.Default;
            startInfo.StandardOutputEncoding = Encoding.Default;

            trace.TraceEvent(TraceEventType.Information, 0, startInfo.FileName);
            trace.TraceEvent(TraceEventType.Information, 0, startInfo.WorkingDirectory);
            // The password goes to pg_dump in PGPASSWORD, not in the arguments; the mask stays as
            // a guard, because the trace can be read back as progress text.
            trace.TraceEvent(TraceEventType.Information, 0, startInfo.Arguments.Replace(PgPassword, "***"));

            // Each line pg_dump writes, including its --verbose progress on standard error,
            // becomes one trace entry; when a stream closes, the handler runs once more with null
            // Data, which leaves a bare |ERR| or |OUT| line.
            process.ErrorDataReceived += (sender, e) => trace.TraceEvent(TraceEventType.Information, 0, "|ERR|" + e.Data);
            process.OutputDataReceived += (sender, e) => trace.TraceEvent(TraceEventType.Information, 0, "|OUT|" + e.Data);

            process.Start();

            // Asynchronous reading must start after Start; it keeps both pipes drained, so pg_dump
            // cannot block on a full buffer while this thread waits.
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();

            ManualResetEvent exitedEvent = new ManualResetEvent(false);
            process.EnableRaisingEvents = true;
            process.Exited += (sender, e) => exitedEvent.Set();
            // Waiting on both the token's handle and an event set by Exited lets a cancellation
            // end the wait without waiting for the dump to finish.
            WaitHandle.WaitAny(new WaitHandle[] { cancellationToken.WaitHandle, exitedEvent });

            // Pokud coby byl zrušen ... zabijeme proces
            //
            if (cancellationToken.IsCancellationRequested)
            {
                // Kill can throw, for example when the process exited between the wait and this
                // call; the error is only traced, so the caller sees the cancellation exception
                // below.
                try
                {
                    process.Kill();
                }
                catch (Exception exception)
                {
                    Trace.WriteLine(exception.ToString());
                }

                // The exception carries the job's token, so after Exec rethrows it the background
                // task ends Canceled rather than Faulted.
                cancellationToken.ThrowIfCancellationRequested();
            }

            // Any nonzero exit code ends the step with an exception that carries the code; the
            // details are only in the traced |ERR| lines.
            if (process.ExitCode != 0)
            {
                throw new InvalidOperationException(string.Format("Selhal pg_dump. ExitCode:{0}", process.ExitCode));
            }
        }

        /// <summary>
        /// Records the values the constructor already resolved, so the XML from Prepare shows the
        /// exact directory, port and database that Execute would use.
        /// </summary>
        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", this.GetType().Name);
            w.WriteElementString("backupDir", backupDir);
            w.WriteElementString("cgmserverRootDir", directoryHelper.GetCgmserverRootDir());
            w.WriteElementString("dbName", dbName);
            w.WriteElementString("pgPort", pgPort);
        }
    }

    /// <summary>
    /// The archive is built under oa.TemporaryArchiveName, and only Commit moves it to
    /// oa.ArchivePath. An existing target is removed only in Init, when overwriting is allowed.
    /// Init must run before Execute, because Init creates the compressor.
    /// </summary>
    public class ArchiverOperation : IOperation
    {
        private SevenZipCompressor compressor;
        private IArchiverConfig oa;
        private TraceSource trace;

        /// <summary>
        /// Only an empty path is rejected here; Init checks whether the target file already exists.
        /// </summary>
        public ArchiverOperation(IArchiverConfig operationAtom, TraceSource trace)
        {
            oa = operationAtom;
            this.trace = trace;
            if (string.IsNullOrEmpty(oa.ArchivePath))
            {
                throw new ArgumentNullException("Nebyl zadána cesta k archivu.");
            }
        }

        /// <summary>
        /// File.Move throws if the target exists; Init either removed an older file or threw, so
        /// this fails only if a file appeared at the target since Init ran.
        /// </summary>
        public void Commit()
        {
            Trace.WriteLine(string.Format("Move {0} -> {1}", oa.TemporaryArchiveName, oa.ArchivePath));

            File.Move(oa.TemporaryArchiveName, oa.ArchivePath);
        }

        /// <summary>
        /// Cancellation reaches the compressor only through these handlers, which set e.Cancel
        /// during progress events; between events the token is not checked.
        /// </summary>
        public void Execute(CancellationToken cancellationToken)
        {
            compressor.FileCompressionFinished += (s, e) => Trace.WriteLine("compressor_FileCompressionFinished");
            compressor.FileCompressionStarted += (s, e) =>
            {
                Trace.WriteLine(string.Format("compressor_FileCompressionStarted|{0}|{1}", e.FileName, e.PercentDone));

                if (cancellationToken.IsCancellationRequested) e.Cancel = true;
            };
            compressor.FilesFound += compressor_FilesFound;
            compressor.Compressing += (s, e) =>
            {
                trace.TraceEvent(TraceEventType.Information, 0, string.Format("Hotovo: {0}%", e.PercentDone));

                if (cancellationToken.IsCancellationRequested)
                {
                    e.Cancel = true;
                }
            };

            // manifest soubor neurychlen, protože je malý
            //
            compressor.CompressionMode = CompressionMode.Create;
            // The first pass creates the archive holding only the manifest file, stored without
            // compression, and the file is then deleted from disk. The second pass appends the
            // whole temporary backup directory to the same archive, using LZMA at high level.
            compressor.CompressionLevel = CompressionLevel.None;
            compressor.CompressFiles(oa.TemporaryArchiveName,
                    oa.Manifestpath);
            File.Delete(oa.Manifestpath);

            // Append adds to the archive created above; with Create the second pass would replace
            // it, and the manifest would be lost.
            compressor.CompressionMode = CompressionMode.Append;
            compressor.CompressionLevel = CompressionLevel.High;

            compressor.CompressDirectory(
                oa.TemporaryBackupRootDir,
                oa.TemporaryArchiveName);
        }

        /// <summary>
        /// OverwriteArchive true deletes an existing target before any work is done; null or false
        /// makes an existing target an error whose message names the /o switch. The 7z format and
        /// the LZMA method set here apply to both passes of Execute.
        /// </summary>
        public void Init(CancellationToken cancellationToken)
        {
            if (File.Exists(oa.ArchivePath))
            {
                if (oa.OverwriteArchive.HasValue && oa.OverwriteArchive.Value)
                    File.Delete(oa.ArchivePath);
                else
                    throw new ArgumentException(string.Format("cílový soubor \"{0}\" existuje. Pro přepsání přidejte parametr /o.", oa.ArchivePath));
            }

            compressor = new SevenZipCompressor();
            compressor.ArchiveFormat = OutArchiveFormat.SevenZip;
            compressor.CompressionMethod = CompressionMethod.Lzma;
        }

        /// <summary>
        /// Removes only the .part file, so a file already at oa.ArchivePath stays. A failed delete
        /// is traced instead of thrown, so Exec still rolls back the remaining steps.
        /// </summary>
        public void Rollback()
        {
            try
            {
                File.Delete(oa.TemporaryArchiveName);
            }
            catch (Exception e)
            {
                trace.TraceEvent(TraceEventType.Information, 0, e.ToString());
            }
        }

        /// <summary>
        /// Writes the configuration under oa, so Prepare shows the archive and temporary paths this
        /// step would use.
        /// </summary>
        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", GetType().Name);

            w.WriteStartElement("oa");
            SerializationToolbox.IArchiverConfigWriteXml(w, oa);
            w.WriteEndElement();
        }

        private void compressor_FilesFound(object sender, IntEventArgs e)
        {
            Trace.WriteLine(string.Format("compressor_FilesFound|{0}|{1}", e.Value, e));
        }
    }

    /// <summary>
    /// Owns one background job. The constructor starts it, CancelBackup signals it, and
    /// GetBackupStatus and FailureMessage read its captured trace text and task state from other
    /// threads.
    /// </summary>
    public class ValvivexArchiver : IDisposable
    {
        public const string TRACE_SOURCE_NAME = "ValvivexArchiver";
        private CancellationTokenSource cts = new CancellationTokenSource();
        private Task backgroundTask;
        private TraceSource trace;
        /// <summary>
        /// Taken only by GetBackupStatus, so concurrent status reads of the capture listener run
        /// one at a time.
        /// </summary>
        private object writerLock = new object();

        /// <summary>
        /// Trace output goes to a TextWriterTraceListener over a SafeStringWriter, named
        /// TRACE_SOURCE_NAME so that GetBackupStatus and Dispose can find it. The global Trace
        /// listeners are added as well, so the same events also reach the process's own trace
        /// output. The task starts before the constructor returns; if the token is cancelled before
        /// the task begins, it ends Canceled without running Exec.
        /// </summary>
        public ValvivexArchiver(OperationConfig config)
        {
            trace = new TraceSource(TRACE_SOURCE_NAME);
            trace.Switch.Level = SourceLevels.All;
            // The steps write with TraceEvent(Information): Mono's TraceInformation writes nothing.

            var sw = new SafeStringWriter();
            var sl = new TextWriterTraceListener(sw, TRACE_SOURCE_NAME);

            trace.Listeners.Add(sl);

            foreach (var listener in Trace.Listeners)
                trace.Listeners.Add((TraceListener)listener);

            var taskFactory = new TaskFactory(cts.Token);
            backgroundTask = taskFactory.StartNew(
                dummy => Exec(trace, taskFactory.CancellationToken, config),
                taskFactory.CancellationToken,
                            TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Runs the phases over the whole plan: Init every step, Execute every step, then Commit
        /// every step or Rollback every step. For Restore, the services are stopped before Init and
        /// started again after Execute, whether or not it failed, so Commit and Rollback run with
        /// the services up. Backup and Clone leave the services alone. An Init failure is rethrown
        /// without Rollback. The first Execute failure skips the remaining steps. A Commit failure
        /// does not stop later commits, and the last such error is thrown. Rollback runs for every
        /// step, including steps that never executed.
        /// </summary>
        static public void Exec(TraceSource trace, CancellationToken cancellationToken, OperationConfig config)
        {
            // Manifest only writes the XML of the manifest read from the archive path and builds
            // no plan. It uses the global Trace rather than the job's trace source, so the text
            // does not appear in the progress that GetBackupStatus returns.
            if (config.Function == OperationConfig.BasicFunctionType.Manifest)
            {
                var manifest = new ManifestDocument(config.ArchivePath);
                Trace.WriteLine(manifest.Doc.OuterXml);
                return;
            }

            // The plan is a Queue enumerated in each phase; enumerating does not dequeue, so every
            // phase sees all steps in the order they were enqueued.
            IEnumerable<IOperation> plan = prepareOperationPlan(trace, config);

            NtServicesManipulator servicesManipulator = new NtServicesManipulator(trace,cancellationToken);

            Exception unhandEx = null;

            trace.TraceEvent(TraceEventType.Information, 0, "Execute #1");
            if (config.Function == OperationConfig.BasicFunctionType.Restore)
            {
                servicesManipulator.StopServices();
            }

            try
            {
                foreach (var step in plan)
                {
                    trace.TraceEvent(TraceEventType.Information, 0, "Execute #1.1");
                    step.Init(cancellationToken);
                }
            }
            catch (Exception e)
            {
                trace.TraceEvent(TraceEventType.Information, 0, e.ToString());
                // A failed Init ends the run here, so the stopped services are started again; after
                // a successful Init they stay stopped until the Execute phase is over.
                if (config.Function == OperationConfig.BasicFunctionType.Restore)
                {
                    servicesManipulator.StartServices();
                }
                throw;
            }

            trace.TraceEvent(TraceEventType.Information, 0, "Execute #1.5");
            try
            {
                trace.TraceEvent(TraceEventType.Information, 0, "Execute #2");
                foreach (var step in plan)
                {
                    trace.TraceEvent(TraceEventType.Information, 0, "Execute #3");
                    step.Execute(cancellationToken);
                }
                trace.TraceEvent(TraceEventType.Information, 0, "Execute #4");
            }
            catch (Exception e)
            {
                // The exception is stored rather than rethrown, so the finally block restarts the
                // services and Rollback still runs before the exception leaves Exec.
                unhandEx = e;
                trace.TraceEvent(TraceEventType.Information, 0, e.ToString());
            }
            finally
            {
                if (config.Function == OperationConfig.BasicFunctionType.Restore)
                {
                    servicesManipulator.StartServices();
                }
            }

            if (unhandEx == null)
            {
                trace.TraceEvent(TraceEventType.Information, 0, "Execute #5");
                // Commit is reached only when every step executed without error; each commit is
                // tried even after an earlier one failed.
                foreach (var step in plan)
                {
                    trace.TraceEvent(TraceEventType.Information, 0, "Execute #6");
                    try
                    {
                        step.Commit();
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e.ToString());
                        unhandEx = e;
                    }
                }
                trace.TraceEvent(TraceEventType.Information, 0, "Execute #7");
            }

            if (unhandEx != null)
            {
                trace.TraceEvent(TraceEventType.Information, 0, "Execute #8");
                // Rollback errors are only traced, so every step gets its rollback and the
                // exception thrown is the one that caused the rollback.
                foreach (var step in plan)
                {
                    trace.TraceEvent(TraceEventType.Information, 0, "Execute #9");
                    try
                    {
                        step.Rollback();
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e.ToString());
                    }
                }
                trace.TraceEvent(TraceEventType.Information, 0, "Execute #10");

                throw unhandEx;
            }

            trace.TraceEvent(TraceEventType.Information, 0, "Execute #11");
        }

        /// <summary>
        /// Builds the same plan as Exec but runs no step. Each operation's constructor still runs,
        /// and Init7Zip still sets the library path. The result is an indented XML string with one
        /// op element per step under root. Constructor checks, such as ArchiverOperation's
        /// archive-path check, throw here as they would before a real run. For the Manifest
        /// function prepareOperationPlan throws, since only Exec handles it.
        /// </summary>
        static public string Prepare(TraceSource trace, CancellationToken cancellationToken, OperationConfig config)
        {
            using (StringWriter xmlString = new StringWriter())
            {
                var xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.CloseOutput = true;
                using (var xml = XmlWriter.Create(xmlString, xmlWriterSettings))
                {
                    xml.WriteStartDocument();

                    xml.WriteStartElement("root");
                    var steps = prepareOperationPlan(trace, config);

                    foreach (var step in steps)
                    {
                        xml.WriteStartElement("op");
                        step.WriteXml(xml);
                        xml.WriteEndElement();
                    }

                    xml.WriteEndElement();

                    xml.WriteEndDocument();
                }

                // The text is read only after the XmlWriter has been disposed, which flushes its
                // buffered output into the StringWriter.
                return xmlString.GetStringBuilder().ToString();
            }
        }

        // Samotné manažerství
        public void CancelBackup()
        {
            // Only signals the token; each step notices it at its own checks, such as the pg_dump
            // wait or the compressor's progress events. The outcome then shows up through
            // GetBackupStatus.
            cts.Cancel();
        }

        /// <summary>
        /// Removes the capture listener by name; the global listeners added in the constructor stay
        /// on the trace source.
        /// </summary>
        public void Dispose()
        {
            trace.Listeners.Remove(TRACE_SOURCE_NAME);
            cts.Dispose();
        }

        /// <summary>
        /// Returns the job state: null while running, true on success, false on failure or
        /// cancellation. The out value is the text captured so far; offset skips that many lines
        /// and limit caps how many lines follow, and with neither set the whole text is returned.
        /// Example: captured lines a, b, c with offset 1 and limit 1 give b plus a line break,
        /// while offset 5 gives an empty string, because reading past the end leaves line null. If
        /// no capture listener is found, progress stays empty.
        /// </summary>
        public bool? GetBackupStatus(out string progress, int? limit, int? offset)
        {
            lock(writerLock)
            {
            TextWriterTraceListener outputListener = null;
            progress = string.Empty;

            foreach (TraceListener item in trace.Listeners)
            {
                if (item.Name.Equals(TRACE_SOURCE_NAME))
                {
                    if (item is TextWriterTraceListener)
                    {
                        outputListener = (TextWriterTraceListener)item;
                    }
                }
            }

            if (outputListener != null)
            {
                
                // Flushing first pushes buffered listener output into the writer before it is
                // read. The cast expects the writer set in the constructor to be a StringWriter.
                outputListener.Flush();
                var stringWriter = (StringWriter)outputListener.Writer;
                
                if (stringWriter != null)
                {
                    progress = stringWriter.ToString();

                    if (limit.HasValue || offset.HasValue)
                    {
                        var sb = new StringBuilder();

                        using (StringReader sr = new StringReader(progress))
                        {
                            string line = string.Empty;
                            // With offset 0 the loop reads nothing and line stays empty rather
                            // than null, so the text is kept from its first line.
                            if (offset.HasValue)
                            {
                                for (int i = 0; i < offset; i++)
                                {
                                    line = sr.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (line != null)
                            {
                                if (limit.HasValue)
                                {
                                    for (int i = 0; i < limit; i++)
                                    {
                                        line = sr.ReadLine();
                                        if (line == null)
                                        {
                                            break;
                                        }
                                        sb.AppendLine(line);
                                    }

                                }
                                else
                                {
                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        sb.AppendLine(line);
                                    }
                                }
                            }
                        }
                        progress = sb.ToString();
                    }
                    else
                    {
                        progress = stringWriter.ToString();
                    }
                }
            }

                return backupResult;
            }
        }

        /// <summary>The message of the failure that ended the job; null while it runs, after success or cancellation.</summary>
        public string FailureMessage
        {
            // The task's AggregateException wraps the exception that Exec threw; GetBaseException
            // follows InnerException down to the innermost cause, and that cause's message is
            // returned.
            get { return backgroundTask != null && backgroundTask.IsFaulted ? backgroundTask.Exception.InnerException.GetBaseException().Message : null; }
        }

        /// <summary>
        /// IsCompleted is also true for cancelled and faulted tasks, so the second check returns
        /// null exactly while the task runs. A finished run maps to true only when it neither
        /// faulted nor was cancelled.
        /// </summary>
        private bool? backupResult
        {
            get
            {
                if (backgroundTask == null)
                {
                    return null;
                }

                if (!(backgroundTask.IsCompleted || backgroundTask.IsCanceled || backgroundTask.IsFaulted))
                {
                    return null;
                }

                return !backgroundTask.IsCanceled && !backgroundTask.IsFaulted;
            }
        }

        /// <summary>
        /// The temporary-directory step is enqueued before the archiver, and the archiver takes
        /// that step's Config, so both read one configuration object; Exec keeps this order in
        /// every phase.
        /// </summary>
        private static void backup(TraceSource trace, OperationConfig config, IDatabaseCollection databaseInfos, Queue<IOperation> ops)
        {
            var tempBackupDirectoryFiller = new TempBackupDirectoryFiller(
                trace, databaseInfos, config);
            ops.Enqueue(tempBackupDirectoryFiller);

            var archiver = new ArchiverOperation(tempBackupDirectoryFiller.Config,
                trace);
            ops.Enqueue(archiver);
        }

        /// <summary>
        /// Points SevenZipSharp at the native 7-Zip library next to this assembly. IntPtr.Size 8
        /// means a 64-bit process, which needs 7z64.dll; otherwise 7z.dll is used. CodeBase is a
        /// file URI, and LocalPath turns it into a file system path. This runs on every plan build,
        /// including Prepare.
        /// </summary>
        private static void Init7Zip()
        {
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;
            Uri codeBaseUri = new Uri(codeBase);
            string fullPath = codeBaseUri.LocalPath;
            string directory = Path.GetDirectoryName(fullPath);
            string libraryName;
            if (IntPtr.Size == 8)
            {
                libraryName = "7z64.dll";
            }
            else
            {
                libraryName = "7z.dll";
            }
            string libraryPath = Path.Combine(directory, libraryName);
            SevenZipCompressor.SetLibraryPath(libraryPath);
        }

        /// <summary>
        /// Each plan gets a new PostgresDatabaseCollection built from config.ServerConfig. Restore
        /// and Clone share one plan shape, while Manifest and TestRestore reach the default case
        /// and throw.
        /// </summary>
        static IEnumerable<IOperation> prepareOperationPlan(TraceSource trace, OperationConfig config)
        {
            var databaseInfos = new PostgresDatabaseCollection(config.ServerConfig);

            Init7Zip();

            var ops = new Queue<IOperation>();

            switch (config.Function)
            {
                case OperationConfig.BasicFunctionType.Backup:
                    backup(trace, config, databaseInfos, ops);
                    break;

                case OperationConfig.BasicFunctionType.Restore:
                case OperationConfig.BasicFunctionType.Clone:
                    restore(trace, config, databaseInfos, ops);
                    break;

                default:
                    throw new ArgumentException(string.Format("Zadána nepodporovaná operace: {0}", config.Function), "Function");
            }

            return ops;
        }

        /// <summary>
        /// Mirrors backup: the step that fills the temporary restore directory runs first, and
        /// RestorerOperation takes that step's Config together with the database collection.
        /// </summary>
        private static void restore(TraceSource trace, OperationConfig config,
            IDatabaseCollection databaseInfos, Queue<IOperation> ops)
        {
            var tempRestoreDirectoryFiller = new TempRestoreDirectoryFiller(config, trace);
            ops.Enqueue(tempRestoreDirectoryFiller);

            var restorer = new RestorerOperation(tempRestoreDirectoryFiller.Config,
                trace, databaseInfos);
            ops.Enqueue(restorer);
        }
    }

    /// <summary>
    /// Holds the choices for one run and derives paths from the archive path and from the server
    /// root directory; the steps receive it through the config interfaces it implements.
    /// </summary>
    public class OperationConfig : IBackupTempDirConfig, IManifestCreatorBaseConfig, IUserChoice
    {
        public enum BasicFunctionType
        {
            Backup,
            Restore,
            Manifest,
            Clone,
            TestRestore
        }
        /// <summary>
        /// ParseCommandLineArgs passes false here.
        /// </summary>
        public readonly bool DeleteSourceArchive;

        private IValvivexServerConfig serverConfig;
        private string archivePath;

        private BackupType backupType;

        private bool? dateInArchiveName;


        private Guid? dbid;

        private BasicFunctionType function;

        private bool? overWriteTargetFile;

        private string g2ServerUrl;

        /// <summary>
        /// Chaining to the single-argument constructor stores serverConfig before the null check
        /// runs. ValidateConfig then requires a dbid for the one-database backup types.
        /// </summary>
        public OperationConfig(string archivePath, IValvivexServerConfig serverConfig,
            BackupType backupType, Guid? dbid, BasicFunctionType function,
            bool? overWriteTargetFile, bool? dateInArchiveName, bool deleteSourceArchive,string g2ServerUrl)
            : this(serverConfig)
        {
            DeleteSourceArchive = deleteSourceArchive;
            this.overWriteTargetFile = overWriteTargetFile;
            this.dateInArchiveName = dateInArchiveName;

            if (serverConfig == null)
                throw new ArgumentException("Není předán ServerConfig",
                    "ServerConfig");

            this.archivePath = archivePath;
            this.backupType = backupType;
            this.dbid = dbid;
            this.function = function;
            this.g2ServerUrl = g2ServerUrl;
            ValidateConfig();
        }

        public OperationConfig(IValvivexServerConfig serverConfig)
        {
            this.serverConfig = serverConfig;
        }

        /// <summary>
        /// With /d, today's date is inserted before the extension: backup.7z becomes backup.,
        /// followed by the date as yyyy-MM-dd, followed by .7z. A path without an extension gets a
        /// dot and the date appended. The date is read again on every access.
        /// </summary>
        public string ArchivePath
        {
            get
            {
                if (dateInArchiveName.HasValue
                    && dateInArchiveName.Value)
                {
                    var ext = Path.GetExtension(archivePath);
                    return archivePath.Remove(archivePath.Length - ext.Length, ext.Length)
                        + "." + DateTime.Today.ToString("yyyy-MM-dd")
                        + ext;
                }
                else
                {
                    return archivePath;
                }
            }
        }

        public BackupType BackupType
        {
            get { return backupType; }
        }

        public string CoreDir
        {
            get
            {
                return Path.Combine(serverConfig.ResolveValvivexServerRootDir(), @"data\core");
            }
        }

        public Guid? DbId
        {
            get { return dbid; }
        }

        public string DeployPath
        {
            get
            {
                return Path.Combine(serverConfig.ResolveValvivexServerRootDir(), "deploy.xml");
            }
        }

        public BasicFunctionType Function
        {
            get { return function; }
        }

        public string G2ServerUrl
        {
            get { return g2ServerUrl; }
        }

        /// <summary>
        /// Manifest and TestRestore fall through to the default label.
        /// </summary>
        public string OperationName
        {
            get
            {
                switch (function)
                {
                    case BasicFunctionType.Backup:
                        return "ARCHIVACE";
                    case BasicFunctionType.Restore:
                        return "OBNOVA DUSLEDNA";
                    case BasicFunctionType.Clone:
                        return "KLONOVÁNÍ";
                    default:
                        return "???";
                }
            }
        }

        public bool? OverwriteArchive
        {
            get { return overWriteTargetFile; }
        }

        public IValvivexServerConfig ServerConfig
        {
            get { return serverConfig; }
        }

        /// <summary>
        /// Built from ArchivePath, so with /d it carries the date too, e.g.
        /// backup.&lt;yyyy-MM-dd&gt;.7z.part.
        /// </summary>
        public string TemporaryArchiveName
        {
            get
            {
                return this.ArchivePath + ".part";
            }
        }

        public string UpdatesDir
        {
            get
            {
                return Path.Combine(serverConfig.ResolveValvivexServerRootDir(), @"data\updates\ais");
            }
        }


        /// <summary>
        /// The switches /d, /o, /restore, /clone and /manifest may appear anywhere and do not take
        /// up a position. The other arguments fill, in order, the archive path, a BackupType name
        /// matched without regard to case, an absolute G2 server URL and a database Guid; any
        /// further arguments are ignored. When several function switches are given, the last one
        /// wins.
        /// </summary>
        static public OperationConfig ParseCommandLineArgs(string[] args)
        {
            Guid? dbid = null;

            string archivePath = null;

            BackupType? backupType = null;

            var function = BasicFunctionType.Backup;

            int index = 0;

            bool? overWriteTargetFile = null;

            bool? dateInArchiveName = null;

            string g2ServerUrl = null;

            foreach (var arg in args)
            {
                switch (arg)
                {
                    case "/d":
                        dateInArchiveName = true;
                        continue;

                    case "/o":
                        overWriteTargetFile = true;
                        continue;

                    case "/restore":
                        function = BasicFunctionType.Restore;
                        continue;

                    case "/clone":
                        function = BasicFunctionType.Clone;
                        continue;

                    case "/manifest":
                        function = BasicFunctionType.Manifest;
                        continue;
                }

                // index counts only non-switch arguments, so /o x.7z full gives the path x.7z,
                // sets overwrite, and gives the type Full.
                switch (index++)
                {
                    case 0:
                        archivePath = arg;
                        break;

                    case 1:
                        BackupType backupTypeCased;

                        if (Enum.TryParse<BackupType>(arg, true, out backupTypeCased))
                        {
                            backupType = backupTypeCased;
                            continue;
                        }

                        throw new Program.ProgramArgumentException(string.Format(@"Byl zadán neznámý backuptype ""{0}"". Povolené hodnoty jsou {1}", 
                            arg, string.Join(", ", typeof(BackupType).GetEnumNames())));

                    case 2:
                        Uri url;

                        bool isurl =  Uri.TryCreate(arg, UriKind.Absolute, out url);

                        if (!isurl)
                        {
                            throw new Program.ProgramArgumentException(string.Format(@"Byl zadán špatně zaformátovaný identifikátor G2 serveru ""{0}"". Je očekávána url adresa.", arg));
                        }
                        
                        g2ServerUrl = arg;
                        
                        break;

                    case 3:

                        Guid dbGuid;

                        bool isguid = Guid.TryParse(arg, out dbGuid);
                        // A Guid prefixed with ais is also accepted: the three letters are removed
                        // and the rest is parsed again.
                        if (!isguid && arg.StartsWith("ais") 
                            && Guid.TryParse(arg.Remove(0, "ais".Length), out dbGuid))
                        {
                            isguid = true;
                        }

                        if (isguid)
                        {
                            dbid = dbGuid;
                        }
                        else
                        {
                            throw new Program.ProgramArgumentException(string.Format(@"Byl zadán špatně zaformátovaný identifikátor databáze ""{0}"". Je očekáván Guid.", arg));
                        }
                        
                        break;
                    default:
                        break;
                }
            }

            if (string.IsNullOrWhiteSpace(archivePath))
            {
                throw new Program.ProgramArgumentException(@"Nebyla zadána cesta, kam má být archivace provedena.");
            }

            // A Restore without an explicit type reads the ManifestDocument built from
            // archivePath. It takes the type from there, and also the dbid and server URL where
            // those were not given. Because this runs only when the type is missing, an explicit
            // type also skips the manifest's dbid and URL. Clone never consults the manifest.
            if (!backupType.HasValue && function == BasicFunctionType.Restore)
            {
                var manifest = new ManifestDocument(archivePath);
                BackupType manifestType;
                if (Enum.TryParse<BackupType>(manifest.ManifestBackupType, out manifestType))
                {
                    backupType = manifestType;
                }

                if (!dbid.HasValue)
                {
                    dbid = manifest.ManifestDbId;
                }

                if (string.IsNullOrWhiteSpace(g2ServerUrl))
                {
                    g2ServerUrl = manifest.ManifestServerUrl;
                }
            }
            
            var serverConfig = new ValvivexServerConfig();

            // A missing type becomes Full for every function.
            return new OperationConfig(archivePath, serverConfig,
               backupType.HasValue ? backupType.Value : BackupType.Full,
               dbid, function, overWriteTargetFile, dateInArchiveName, false, g2ServerUrl);
        }

        public string ResolveValvivexServerRootDir()
        {
            return serverConfig.ResolveValvivexServerRootDir();
        }

        public string ResolvePostgressPort()
        {
            return serverConfig.ResolvePostgressPort();
        }

        /// <summary>
        /// Only OneDbData and OneDbBase are checked; they need a dbid, and every other type passes.
        /// </summary>
        public void ValidateConfig()
        {
            switch (backupType)
            {
                case BackupType.OneDbData:
                case BackupType.OneDbBase:
                    if (!dbid.HasValue)
                    {
                        throw new ArgumentException(string.Format("Pro obnovení konkrétního AISu je třeba zadat dbid"));
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Init must run before Execute, because Init creates the connector. Commit and Rollback do
    /// nothing.
    /// </summary>
    public class PcdrArchiver : IOperation
    {
        private CacheConnector cacheConnector;
        private string directory;

        public PcdrArchiver(string url, string directory)
        {
            this.directory = directory;
        }

        public void Commit()
        {
        }

        public void Execute(CancellationToken cancellationToken)
        {
            // volání cache Do ^Srv("BACKUP","ADRESÁŘ", "SLOŽKY")
            var extparams = new object[4];
            // Only the first two of the four slots are set: the target directory and a
            // comma-separated list of names. The array is passed by ref, so the call may replace
            // its contents.
            extparams[0] = directory;
            extparams[1] = "DATA,PRACOVNI,KATALOGY,PICTURE,PICARCH";
            cacheConnector.Do("BACKUP^Srv", ref extparams);
        }

        public void Init(CancellationToken cancellationToken)
        {
            cacheConnector = new CacheConnector(CacheConnector.MConnectorType.Server);
        }

        public void Rollback()
        {
        }

        /// <summary>
        /// Writes only the type name, so Prepare shows this step without its directory.
        /// </summary>
        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", this.GetType().Name);
        }
    }
}
