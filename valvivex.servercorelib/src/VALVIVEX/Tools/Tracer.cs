/*
 * Sets up a daily file trace listener and keeps a server's logs directory in check. It renames
 * access.log and error.log to dated names once they were created before today, then deletes dated
 * logs of several fixed families once their name date is seven days past. Init builds the listener
 * through reflection and returns it to the caller. BackgroudJob unpacks a BackgroudJobStarter from
 * an object state and calls RotateLogsIfNeeded, which runs RollLogIfNeeded for each base log and
 * then DeleteOldLogs for each family, in that order. The roll and delete methods catch and log
 * their own exceptions, so an error in one call does not stop the calls after it.
 */
using System;
using System.IO;
using valvivex.servercorelib;
using VALVIVEX.Tools;

namespace valvivex.tools
{
    public class Tracer
    {
        /// <summary>
        /// Trace switch named after the class in lower case. Its default value "1" turns it on
        /// unless configuration sets otherwise, and it is passed to every Logger.WriteToLog call in
        /// this class.
        /// </summary>
        private static readonly System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(Tracer).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(Tracer)), "1");

        /// <summary>
        /// kolik dnů po uplynutí dne vzniku se budou acces a error logy mazat
        /// </summary>
        public const int MAX_PRESERVED_LOGFILE_AGE_DAYS = 7;

        /// <summary>
        /// Init hands these values to the listener by number through Enum.ToObject, so each must
        /// keep the numeric value of the listener's matching schedule option.
        /// </summary>
        public enum LogFileCreationScheduleOption
        {
            /// <summary>
            /// Create a new trace log each time the application runs.
            /// </summary>
            None = 0,
            /// <summary>
            /// Create a new trace log the first time the application runs each day.
            /// </summary>
            Daily = 1,
            Weekly = 2,
        }
         
        /// <summary>
        /// Returns a Microsoft.VisualBasic FileLogTraceListener configured by reflection: files are
        /// named from logbasename in logdirectory, flushed after each write, started fresh each day
        /// and appended to on restart. The caller must add the listener to a trace collection
        /// itself. Assembly.Load throws when the assembly cannot be loaded, and nothing here
        /// catches it.
        /// </summary>
        public static System.Diagnostics.TraceListener Init(string logdirectory,  string logbasename)
        {
            Logger.WriteToLog(ssIntf, "+Init", logbasename, logbasename);

            System.Reflection.Assembly asmVb = System.Reflection.Assembly.Load("Microsoft.VisualBasic, Version=8.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
            // create user defined FileLogTraceListener
            System.Diagnostics.TraceListener dfltLogTraceListener = null;
            if (asmVb != null)
            {
                // The listener is created by its full type name with case-sensitive lookup, and
                // the cast relies on that type deriving from TraceListener.
                dfltLogTraceListener = (System.Diagnostics.TraceListener)asmVb.CreateInstance("Microsoft.VisualBasic.Logging.FileLogTraceListener",
                        false);

                dfltLogTraceListener.GetType().GetProperty("BaseFileName").SetValue(dfltLogTraceListener, logbasename, null);
                dfltLogTraceListener.GetType().GetProperty("CustomLocation").SetValue(dfltLogTraceListener, logdirectory, null);
                // CustomLocation is read only when Location is Custom.
                var location = dfltLogTraceListener.GetType().GetProperty("Location");
                // Location is an enum from the listener's own assembly, so its Custom member is
                // parsed from text against the property's type rather than referenced directly.
                location.SetValue(dfltLogTraceListener, Enum.Parse(location.PropertyType, "Custom"), null);
                dfltLogTraceListener.GetType().GetProperty("AutoFlush").SetValue(dfltLogTraceListener, true, null);
                var schedule = dfltLogTraceListener.GetType().GetProperty("LogFileCreationSchedule");
                // Enum.ToObject turns Daily (1) into the member of the listener's schedule enum
                // that has the same number.
                schedule.SetValue(dfltLogTraceListener, Enum.ToObject(schedule.PropertyType, (int)LogFileCreationScheduleOption.Daily), null);
                dfltLogTraceListener.GetType().GetProperty("ReserveDiskSpace").SetValue(dfltLogTraceListener, 1000000000, null);
                dfltLogTraceListener.GetType().GetProperty("MaxFileSize").SetValue(dfltLogTraceListener, 900000000, null);
                // With Append set, a restart on the same day continues the existing daily file
                // instead of starting a new one.
                dfltLogTraceListener.GetType().GetProperty("Append").SetValue(dfltLogTraceListener, true, null);
            }

            Logger.WriteToLog(ssIntf, "-Init", dfltLogTraceListener);
            return dfltLogTraceListener;
        }

        /// <summary>
        /// Carries the cancellation token and server root path through the single object parameter
        /// of BackgroudJob; both are fixed at construction.
        /// </summary>
        public class BackgroudJobStarter
        {
            public readonly string CgmserverPath;
            public readonly System.Threading.CancellationToken Token;

            public BackgroudJobStarter(System.Threading.CancellationToken ct, string cgmserverPath)
            {
                Token = ct;
                CgmserverPath = cgmserverPath;
            }
        }
        /// <summary>
        /// The signature fits callbacks that take one object state. A state that is not a
        /// BackgroudJobStarter, null included, makes the call do nothing.
        /// </summary>
        public static void BackgroudJob(object state)
        {
            BackgroudJobStarter bjs = state as BackgroudJobStarter;
            if (bjs != null)
            {
                RotateLogsIfNeeded(bjs.Token, bjs.CgmserverPath);
            }
        }

        /// <summary>
        /// Deletes files in logdirectory named logbasename-date[counter].log[.n] once the name date
        /// plus timeToBeDeleted lies before now; the file's own timestamps play no part. Any
        /// exception ends the scan for this family and is logged, not rethrown, so files not yet
        /// reached wait for the next run.
        /// </summary>
        public static void DeleteOldLogs(TimeSpan timeToBeDeleted, string logdirectory, string logbasename)
        {
            Logger.WriteToLog(ssIntf, "+DeleteOldLogs", timeToBeDeleted, logdirectory, logbasename);
            try
            {
                // The glob is wider than the regex below, which alone decides deletion. For
                // example, "*valvivex.servercore*" also lists the native logs, but those do not
                // match the "valvivex.servercore-" prefix.
                var enumerateFiles = System.IO.Directory.GetFiles(logdirectory, string.Format("*{0}*", logbasename));
                // Now is read once, so every file is compared against the same instant.
                DateTime probablyNow = DateTime.Now;

                foreach (var item in enumerateFiles)
                {
                    var filename = System.IO.Path.GetFileName(item);
                    // logbasename goes in as regex text, and the pattern is rebuilt for each file.
                    // The date may use dashes or underscores, with a one- or two-digit month and
                    // day. An optional counter follows, matching the _N suffix RollLogIfNeeded
                    // adds, then .log with an optional numeric extension. For base name access,
                    // access-yyyy-MM-dd_2.log matches with logdate yyyy-MM-dd, while access.log
                    // does not.
                    var pattern = "^" +  logbasename  + "-(?<logdate>[0-9]{4}[-_][0-9]{1,2}[-_][0-9]{1,2})([-_][0-9]+)?(?<p>\\.log(\\.[0-9]*)?)$";
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    var matchResult = r.Match(filename);
                    if (matchResult.Success)
                    {
                        // Underscores become dashes so one exact format covers both separators. A
                        // date that still fails to parse is only logged, and the file is kept.
                        var finalDatePart = matchResult.Groups["logdate"].Value.Replace("_", "-");
                        DateTime filedate;
                        
                        if (DateTime.TryParseExact(finalDatePart, "yyyy-MM-dd",
                                                       null,
                                                       System.Globalization.DateTimeStyles.None, out filedate))
                        {
                            // The cutoff is the name date at midnight plus the allowed age; the
                            // file is removed only when now is strictly later than that.
                            filedate = filedate.Add(timeToBeDeleted);
                            Logger.WriteToLog(ssIntf, "DeleteOldLogs", "regex.Match(filename)", filename, probablyNow.CompareTo(filedate) > 0, matchResult.Groups["logdate"], finalDatePart);
                            
                            if (probablyNow.CompareTo(filedate)>0)
                            {
                                Logger.WriteToLog(ssIntf, "DeleteOldLogs", "SetAttributes(logfile)", filename);
                                // Attributes such as read-only are cleared first, because
                                // File.Delete refuses read-only files.
                                File.SetAttributes(item, System.IO.FileAttributes.Normal);

                                Logger.WriteToLog(ssIntf, "DeleteOldLogs", "Delete(logfile)", filename);
                                File.Delete(item);
                            }
                        }
                        else
                        {
                            Logger.WriteToLog(ssIntf, "DeleteOldLogs", "Cannot parse DateTime", finalDatePart);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog(ssIntf, "DeleteOldLogs", ex);
            }
            Logger.WriteToLog(ssIntf, "-DeleteOldLogs");
        }

        /// <summary>
        /// Pokud je starý log, tak ho přesune do odpovídající podoby log-rok-měsíc-den(.časčíslo)
        /// </summary>
        /// <param name="cgmserverRootPath"></param>
        /// <param name="logFileName"></param>
        public static void RollLogIfNeeded(string cgmserverRootPath, string logFileName)
        {
            Logger.WriteToLog(ssIntf, "+RollLogIfNeeded", cgmserverRootPath, logFileName);
            try
            {
                // pokud file existuje a je stary např 1 den
                var accesslog = System.IO.Path.Combine(cgmserverRootPath, "logs", logFileName);
                if (System.IO.File.Exists(accesslog))
                {
                    var logInfo = new FileInfo(accesslog);

                    Logger.WriteToLog(ssIntf, "RollLogIfNeeded", "LogFileInfo.CreationTime", logInfo.CreationTime.Date);
                    // Whole days between today and the creation date. A file created late
                    // yesterday gives 1 and is rolled; a file created at any time today gives 0.
                    var diff = DateTime.Today.Subtract(logInfo.CreationTime.Date).TotalDays;
                    if (diff > 0)
                    {
                        Logger.WriteToLog(ssIntf, "RollLogIfNeeded", "DaysDiff",  diff);
                        /// je stary, tak ho prejmenuj 
                        string trailerIdentifier = "";
                        int trailerIndex = 0;
                        string targetRollLogName = null;
                        // The bare dated name is tried first, then suffixes _1 to _99. Each pass
                        // sets the suffix for the next try before the existence check, and the
                        // loop stops once a free name is found or the counter reaches 100. If all
                        // hundred names exist, targetRollLogName stays null and the log is left in
                        // place.
                        do
                        {
                            // The date comes from CreationTime, not from today, so a log created
                            // several days ago is named for that earlier day.
                            var filename = string.Format("{0}-{1}-{2:d2}-{3:d2}{4}.log", System.IO.Path.GetFileNameWithoutExtension(logFileName), logInfo.CreationTime.Year, logInfo.CreationTime.Month,
                                                         logInfo.CreationTime.Day, trailerIdentifier);
                            var newQualifiedFileName = System.IO.Path.Combine(cgmserverRootPath, "logs", filename);
                            trailerIdentifier = string.Format("_{0}", ++trailerIndex);

                            if (!System.IO.File.Exists(newQualifiedFileName))
                            {
                                targetRollLogName = newQualifiedFileName;
                            }
                        } while (trailerIndex < 100 && string.IsNullOrWhiteSpace(targetRollLogName));
                        Logger.WriteToLog(ssIntf, "RollLogIfNeeded", "TargetRolledLogName", targetRollLogName);

                        if (!string.IsNullOrWhiteSpace(targetRollLogName))
                        {
                            // presunu ho pod default logdirectory, zachovam i daneho jmena
                            Logger.WriteToLog(ssIntf, "RollLogIfNeeded", "File.Move", accesslog, targetRollLogName);
                            File.Move(accesslog, targetRollLogName);

                            // pokud existuje new qualified logfiename.path, vytvorim novej jmeno logu
                            try
                            {
                                // CreateNew fails if a file with the old name reappeared after the
                                // move. That failure is logged, and the moved log keeps its new
                                // name.
                                using (new FileStream(accesslog, FileMode.CreateNew, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite))
                                {
                                }

                                // The creation time is set explicitly so the next run sees today's
                                // date. On Windows, a file recreated under a name that was just
                                // renamed away can otherwise inherit the old file's creation time.
                                new FileInfo(accesslog).CreationTime = DateTime.Now;
                            }
                            catch (Exception exinner)
                            {
                                Logger.WriteToLog(ssIntf, "RollLogIfNeeded", exinner, "FileStream.Create");
                            }
                            Logger.WriteToLog(ssIntf, "RollLogIfNeeded", "Path.CreationTime", new FileInfo(accesslog).CreationTime);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog(ssIntf, "RollLogIfNeeded", ex);
            }

            Logger.WriteToLog(ssIntf, "-RollLogIfNeeded", cgmserverRootPath, logFileName);
        }

        /// <summary>
        /// Provádí rotaci základních souborů logů error,access
        /// <para>a následně starých logů (podle pevné definice)</para>
        /// </summary>
        /// <param name="cgmserverPath"></param>
        public static void RotateLogsIfNeeded(System.Threading.CancellationToken ct, string cgmserverPath)
        {
            Logger.WriteToLog(ssIntf, "+RotateLogsIfNeeded");

            var cgmserverlogs = System.IO.Path.Combine(cgmserverPath, "logs");
            RollLogIfNeeded(cgmserverPath, "access.log");
            RollLogIfNeeded(cgmserverPath, "error.log");

            // thrown logs
            TimeSpan archiveGap = TimeSpan.FromDays(MAX_PRESERVED_LOGFILE_AGE_DAYS);
            // The access and error families match the names RollLogIfNeeded produces, because its
            // base name is the log file name without .log.
            DeleteOldLogs(archiveGap, cgmserverlogs, "access");
            DeleteOldLogs(archiveGap, cgmserverlogs, "error");
            DeleteOldLogs(archiveGap, cgmserverlogs, "postgresql");
            DeleteOldLogs(archiveGap, cgmserverlogs, "valvivex.servercore.native");
            DeleteOldLogs(archiveGap, cgmserverlogs, "pg_ctl");
            DeleteOldLogs(archiveGap, cgmserverlogs, "valvivex.servercore");


            Logger.WriteToLog(ssIntf, "-RotateLogsIfNeeded");
        }
    }
}
