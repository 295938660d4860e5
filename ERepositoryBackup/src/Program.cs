/*
 * Runs a console backup and restore tool. Main parses and validates command-line options into
 * local variables, echoes the accepted settings, optionally opens a log-file trace listener, then
 * initializes a Starter and calls one of its backup, update or restore methods. Argument problems
 * raise ArgumentException, which is reported together with the usage text from ShowUsage; any
 * other failure is only printed. The exit code is 0 on success, or the HRESULT of the caught
 * exception. The remaining helpers wrap Console output, word-wrap help text to 80 columns, colour
 * errors and warnings, and unfold nested aggregate exceptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;
using ERepository;
using ERepository.ErrorHandling;

namespace ERepositoryBackup
{
    public class Program
    {
        /// <summary>
        /// Returns 0 when the chosen operation finishes without throwing; otherwise the exit code
        /// is Marshal.GetHRForException of whichever exception was caught.
        /// </summary>
        private static int Main(string[] args)
        {
            var result = 0;

            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                // Index [0] needs the assembly to carry an AssemblyDescriptionAttribute; without
                // one the resulting exception falls to the outer catch.
                var descriptionAttribute = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0] as AssemblyDescriptionAttribute;
                PrintLine(descriptionAttribute.Description + ", " + Properties.Resources.VERSION + ' ' + assembly.GetName().Version);
                PrintLine();

                // Options start as null so later checks can tell an option that was never given
                // (null) from one given with a blank value.
                var aisType = default(string);
                var aisUrl = default(string);
                var server = default(string);
                var repository = default(string);
                var user = default(string);
                var password = default(string);
                var logPath = default(string);
                var path = default(string);
                var windowsAuth = false;
                var fullBackup = false;
                var updateBackup = false;
                var restore = false;
                var originalAttachmentPaths = false;
                var updateBackupFormatChanges = false;
                var diffFrom = default(DateTime?);
                var operationType = default(OperationType?);

                // Set only after every check below passes; while false, the operation block is
                // skipped after an argument error has been reported.
                var paramsOK = false;

                try
                {
                    if ((args == null) || (args.Length < 1))
                        throw new ArgumentException(Properties.Resources.MISSING_ARGUMENTS);

                    // Raw -diff text, parsed into diffFrom only once the operation is known to be
                    // differential.
                    var diff = default(string);

                    // Options may start with '-' or '/' and match case-insensitively. A value
                    // option takes the next argument, and since the last argument is never treated
                    // as an option, that next argument always exists: with args [-L, x] the log
                    // path becomes x and path stays null, failing the path check. The upd, rest, O
                    // and F patterns have no end anchor, so they match any argument beginning with
                    // them, e.g. '/Restore'; '-full' is tested first because the F pattern would
                    // also claim it.
                    for (int i = 0; i < args.Length; ++i)
                    {
                        var arg = args[i];

                        // The final argument is always the path, even if it looks like an option,
                        // so a trailing '-full' becomes the path and leaves no operation selected.
                        if (i == args.Length - 1)
                            path = arg;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]AT$"))
                            aisType = (i+1 < args.Length) ? args[++i] : string.Empty;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]AU$"))
                            aisUrl = (i+1 < args.Length) ? args[++i] : string.Empty;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]S$"))
                            server = (i+1 < args.Length) ? args[++i] : string.Empty;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]R$"))
                            repository = (i+1 < args.Length) ? args[++i] : string.Empty;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]U$"))
                            user = (i+1 < args.Length) ? args[++i] : string.Empty;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]P$"))
                            password = (i+1 < args.Length) ? args[++i] : string.Empty;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]WA$"))
                            windowsAuth = true;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]full$"))
                            fullBackup = true;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]diff$"))
                            diff = (i+1 < args.Length) ? args[++i] : string.Empty;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]upd"))
                            updateBackup = true;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]rest"))
                            restore = true;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]O"))
                            originalAttachmentPaths = true;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]F"))
                            updateBackupFormatChanges = true;
                        else if (Regex.IsMatch(arg, "(?i)^[-/]L$"))
                            logPath = (i+1 < args.Length) ? args[++i] : string.Empty;
                        else
                            throw new ArgumentException(string.Format(Properties.Resources.UNKNOWN_ARGUMENT_0, arg));
                    }

                    #region common arguments

                    // AT and AU are mandatory: null means the option was absent, whitespace means
                    // it was given blank, and each case has its own message.
                    if (aisType == null)
                        throw new ArgumentException(string.Format(Properties.Resources.MISSING_ARGUMENT_0, "AT"));
                    if (string.IsNullOrWhiteSpace(aisType))
                        throw new ArgumentException(string.Format(Properties.Resources.EMPTY_ARGUMENT_0, "AT"));

                    if (aisUrl == null)
                        throw new ArgumentException(string.Format(Properties.Resources.MISSING_ARGUMENT_0, "AU"));
                    if (string.IsNullOrWhiteSpace(aisUrl))
                        throw new ArgumentException(string.Format(Properties.Resources.EMPTY_ARGUMENT_0, "AU"));

                    // -S is optional and falls back to localhost, but an explicit blank value is
                    // rejected.
                    if (server == null)
                        server = "localhost";
                    else if (string.IsNullOrWhiteSpace(server))
                        throw new ArgumentException(string.Format(Properties.Resources.EMPTY_ARGUMENT_0, "S"));

                    #endregion

                    #region log_file specific

                    // The log path is trimmed, has environment variables expanded (e.g.
                    // %TEMP%\run.log), is checked for invalid characters, and is then made
                    // absolute against the current directory.
                    if (logPath != null)
                    {
                        logPath = logPath.Trim();
                        if (logPath == string.Empty)
                            throw new ArgumentException(string.Format(Properties.Resources.EMPTY_ARGUMENT_0, "L"));

                        logPath = Environment.ExpandEnvironmentVariables(logPath);
                        // Tested before GetFullPath so a bad character is reported with its own
                        // message.
                        if (logPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                            throw new ArgumentException(string.Format(Properties.Resources.LOG_PATH_0_CONTAINS_INVALID_CHARS, logPath));

                        logPath = Path.GetFullPath(logPath);
                    }

                    #endregion

                    #region credentials

                    // Exactly one of -U and -WA must be given; -P is required with -U and refused
                    // without it, so password is non-null exactly when user is.
                    if (user == null)
                    {
                        if (!windowsAuth)
                            throw new ArgumentException(Properties.Resources.ARG_EITHER_U_OR_WA_REQUIRED);
                        if (password != null)
                            throw new ArgumentException(Properties.Resources.ARG_P_ONLY_ALLOWED_WITH_U);
                    }
                    else
                    {
                        if (windowsAuth)
                            throw new ArgumentException(Properties.Resources.ARG_EITHER_U_OR_WA_ALLOWED);
                        if (string.IsNullOrWhiteSpace(user))
                            throw new ArgumentException(string.Format(Properties.Resources.EMPTY_ARGUMENT_0, "U"));
                        if (password == null)
                            throw new ArgumentException(Properties.Resources.ARG_P_REQUIRED_WITH_U);
                    }

                    #endregion

                    #region operation type

                    // Exactly one of -full, -upd, -rest and -diff must appear: the else-if chain
                    // picks the first flag that is set, its inner check rejects any other, and the
                    // final else fails when none is given.
                    if (fullBackup)
                    {
                        if (updateBackup || restore || (diff != null))
                            throw new ArgumentException(Properties.Resources.ARG_ONLY_ONE_FULL_DIFF_UPD_REST_ALLOWED);
                        operationType = OperationType.FullBackup;
                    }
                    else if (updateBackup)
                    {
                        if (fullBackup || restore || (diff != null))
                            throw new ArgumentException(Properties.Resources.ARG_ONLY_ONE_FULL_DIFF_UPD_REST_ALLOWED);
                        operationType = OperationType.UpdateBackup;
                    }
                    else if (restore)
                    {
                        if (fullBackup || updateBackup || (diff != null))
                            throw new ArgumentException(Properties.Resources.ARG_ONLY_ONE_FULL_DIFF_UPD_REST_ALLOWED);
                        operationType = OperationType.Restore;
                    }
                    else if (diff != null)
                    {
                        if (fullBackup || updateBackup || restore)
                            throw new ArgumentException(Properties.Resources.ARG_ONLY_ONE_FULL_DIFF_UPD_REST_ALLOWED);

                        // Assigned before the value is validated; if validation throws, paramsOK
                        // stays false and the value is never used.
                        operationType = OperationType.DifferentialBackup;

                        if (string.IsNullOrWhiteSpace(diff))
                            throw new ArgumentException(string.Format(Properties.Resources.EMPTY_ARGUMENT_0, "-diff DateTime"));
                        // DateTime.TryParse follows the current culture; the ISO form from the
                        // usage example, 2018-01-21T13:50:03, is accepted as well.
                        if (!DateTime.TryParse(diff, out var diffFromDate))
                            throw new ArgumentException(string.Format(Properties.Resources.ARG_CANNOT_PARSE_0_AS_DATE_TIME, diff));
                        diffFrom = diffFromDate;
                    }
                    else
                        throw new ArgumentException(Properties.Resources.ARG_ONE_FULL_DIFF_UPD_REQUIRED);

                    #endregion

                    // -O applies only to full or differential backups, and -F only to update
                    // backups.
                    if (originalAttachmentPaths)
                    {
                        if (operationType != OperationType.FullBackup
                                && operationType != OperationType.DifferentialBackup)
                            throw new ArgumentException(Properties.Resources.ARG_O_ONLY_ALLOWED_WITH_FULL_OR_DIFF);
                    }

                    if (updateBackupFormatChanges && operationType != OperationType.UpdateBackup)
                        throw new ArgumentException(Properties.Resources.ARG_F_ONLY_ALLOWED_WITH_UPD);

                    #region path

                    // An absent or all-blank path is rejected; the assignment inside the condition
                    // keeps the trimmed text for the steps below.
                    if ((path == null) || (path = path.Trim()) == string.Empty)
                        throw new ArgumentException(Properties.Resources.ARG_ONE_FULL_DIFF_UPD_REQUIRED);

                    // Same normalization as the log path: expand variables, refuse invalid
                    // characters, make absolute.
                    path = Environment.ExpandEnvironmentVariables(path);
                    if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                        throw new ArgumentException(string.Format(Properties.Resources.PATH_0_CONTAINS_INVALID_CHARS, path));

                    path = Path.GetFullPath(path);

                    #endregion

                    paramsOK = true;
                }
                catch (ArgumentException ex)
                {
                    // Argument errors print the message followed by the usage text; result is set
                    // here and paramsOK stays false, so nothing else runs.
                    PrintException(ex);
                    PrintLine();
                    ShowUsage();
                    result = Marshal.GetHRForException(ex);
                }

                if (paramsOK)
                {
                    // Echoes the validated settings; the password appears only as asterisks, and
                    // optional lines appear only when their setting applies.
                    if (operationType == OperationType.Restore)
                        PrintLine(Properties.Resources.STARTING_RESTORE_ARGS_);
                    else
                        PrintLine(Properties.Resources.STARTING_BACKUP_ARGS_);
                    PrintLine("   AisType:     {0}", aisType);
                    PrintLine("   AisUrl:      {0}", aisUrl);
                    PrintLine("   Server:      {0}", server);
                    PrintLine("   Repository:  {0}", repository);
                    if (user != null)
                    {
                        PrintLine("   User:        {0}", user);
                        PrintLine("   Password:    *****");
                    }
                    if (windowsAuth)
                        PrintLine("   WindowsAuth: {0}", windowsAuth);
                    PrintLine("   OperationType:  {0}", operationType);
                    if (diffFrom != null)
                        PrintLine("   DiffFrom:    {0}", diffFrom.Value);
                    // Without -L, logPath is null and this line shows no value.
                    PrintLine("   Log file:    {0}", logPath);
                    PrintLine("   Path:        {0}", path);
                    PrintLine();

                    // Stays null when no log path is given; the Starter calls below receive it
                    // either way.
                    TraceListener traceListener = null;
                    if (!string.IsNullOrWhiteSpace(logPath))
                    {
                        // The directory is created if needed and any existing log is deleted, so
                        // each run starts with an empty log.
                        Directory.CreateDirectory(Path.GetDirectoryName(logPath));
                        File.Delete(logPath);
                        traceListener = new TextWriterTraceListener(logPath);
                    }

                    PrintLine("Creating and initializing ERepository.Starter...");
                    var initParams = new InitParams
                    {
                        AisType = aisType,
                        AisUrl = aisUrl,
                        ServerName = server,
                        Username = user,
                        UseDefaultCredentials = windowsAuth,
                    };
                    // Reached only on the -U path, because validation leaves password null
                    // whenever -WA is used.
                    if (password != null)
                        initParams.SetPassword(password);
                    var starter = new Starter();
                    starter.Initialize(initParams);
                    // Subscribed after Initialize, so only messages raised from here on, during
                    // the operation call, reach the console.
                    starter.ProgressMessage += (s, e) => PrintMessage(e);

                    PrintLine("ERepository.Starter initialized.");

                    // Full and differential backups share CreateBackup: diffFrom is null for a
                    // full backup and holds the parsed date for a differential one.
                    // Timeout.InfiniteTimeSpan puts no time limit on the call.
                    switch (operationType)
                    {
                        case OperationType.FullBackup:
                        case OperationType.DifferentialBackup:
                            starter.CreateBackup(null, path, repository, diffFrom, originalAttachmentPaths,
                                traceListener, Timeout.InfiniteTimeSpan, false);
                            break;

                        case OperationType.UpdateBackup:
                            starter.UpdateBackup(null, path, repository, updateBackupFormatChanges,
                                traceListener, Timeout.InfiniteTimeSpan, false);
                            break;

                        case OperationType.Restore:
                            starter.RestoreFromBackup(null, path, repository, traceListener, Timeout.InfiniteTimeSpan, false);
                            break;

                        // Reached only by an OperationType value that has no case above; the outer
                        // catch reports it like any other failure.
                        default:
                            throw new InvalidOperationException(string.Format("Invalid value '{0}' of OperationType.", operationType));
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches everything outside argument parsing, including Starter failures; no
                // usage text is shown because the arguments were accepted.
                PrintException(ex);
                PrintLine();
                result = Marshal.GetHRForException(ex);
            }

            return result;
        }

        /// <summary>
        /// Prints the syntax with one line per option group aligned under the first, then each
        /// option's description via FormatOption, then two wrapped example command lines.
        /// </summary>
        private static void ShowUsage()
        {
            var exe = Assembly.GetExecutingAssembly().ManifestModule.Name;
            PrintLine(Properties.Resources.USAGE_);

            // The first syntax line follows the exe name; later lines are padded with as many
            // spaces as this prefix, so all options start in one column.
            var prefix = "  " + exe + " ";
            Print(prefix);
            PrintLine("-AT Ais_Type");
            var prefixLen = prefix.Length;
            PrintLine(new string(' ', prefixLen) + "-AU Ais_Url");
            PrintLine(new string(' ', prefixLen) + "[-S server]");
            PrintLine(new string(' ', prefixLen) + "[-R repository]");
            PrintLine(new string(' ', prefixLen) + "{-U user -P password | -WA}");
            PrintLine(new string(' ', prefixLen) + "{-full [-O] | -diff DateTime [-O] | -upd [-F] | -rest}");
            PrintLine(new string(' ', prefixLen) + "[-L log_file]");
            PrintLine(new string(' ', prefixLen) + "path");

            PrintLine();
            PrintLine(Properties.Resources.OPTIONS_);

            FormatOption("-AT", Properties.Resources.DESC_OPT_AT);
            FormatOption("-AU", Properties.Resources.DESC_OPT_AU);
            FormatOption("-S", Properties.Resources.DESC_OPT_S);
            FormatOption("-R", Properties.Resources.DESC_OPT_R);
            FormatOption("-U", Properties.Resources.DESC_OPT_U);
            FormatOption("-P", Properties.Resources.DESC_OPT_P);
            FormatOption("-WA", Properties.Resources.DESC_OPT_WA);
            FormatOption("-full", Properties.Resources.DESC_OPT_FULL);
            FormatOption("-diff", Properties.Resources.DESC_OPT_DIFF);
            FormatOption("-O", Properties.Resources.DESC_OPT_O);
            FormatOption("-upd", Properties.Resources.DESC_OPT_UPD);
            FormatOption("-F", Properties.Resources.DESC_OPT_F);
            FormatOption("-rest", Properties.Resources.DESC_OPT_REST);
            FormatOption("-L", Properties.Resources.DESC_OPT_L);
            FormatOption("path", Properties.Resources.DESC_OPT_PATH);

            PrintLine();
            PrintLine(Properties.Resources.EXAMPLE_BACKUP_);
            // Examples are indented 3 spaces and wrapped to 77 characters, keeping each printed
            // line within 80 columns.
            prefixLen = 3;
            foreach (var line in SplitToLines(string.Concat("C:\\>" + exe + ' ',
                    "-AT SAMPLE -AU sample://localhost/dentist32/dentist32 -R SampleRepo -S dbserver.example -U joe -P userpwd -diff 2018-01-21T13:50:03 \"C:\\target dir\\backup.zip\""),
                    80 - prefixLen))
                PrintLine(new string(' ', prefixLen) + line);

            PrintLine();
            PrintLine(Properties.Resources.EXAMPLE_RESTORE_);
            foreach (var line in SplitToLines(string.Concat("C:\\>" + exe + ' ',
                    "-AT SAMPLE -AU sample://localhost/dentist32/dentist32 -R SampleRepo -S dbserver.example -U joe -P userpwd -rest \"C:\\source dir\\backup.zip\""),
                    80 - prefixLen))
                PrintLine(new string(' ', prefixLen) + line);
        }

        /// <summary>
        /// Pads the option name into an 11-character column made of 3 spaces, the name and trailing
        /// spaces, cut to 11; for '-AT' that is 3+3+5 characters. The description wraps to 69
        /// characters: the first piece follows the name and later pieces are indented by 11 spaces.
        /// Empty text yields no pieces and prints just the name.
        /// </summary>
        private static void FormatOption(string option, string text)
        {
            var prefix = new string(' ', 3) + option + new string(' ', 8);
            prefix = prefix.Substring(0, 11);
            var lines = SplitToLines(text, 80 - prefix.Length);
            Print(prefix);
            PrintLine((lines.Length > 0) ? lines[0] : string.Empty);
            for (int i = 1; i < lines.Length; ++i)
            {
                Print(new string(' ', prefix.Length));
                PrintLine(lines[i]);
            }
        }

        /// <summary>
        /// Word-wraps text into pieces of at most maxLen characters, breaking at the last space or
        /// tab within reach and dropping the delimiter at each break; a run with no delimiter is
        /// cut hard at maxLen. For 'abc def ghi' with maxLen 5, the search from index 5 finds the
        /// space at 3, giving 'abc' and i=4; from 9 it finds 7, giving 'def' and i=8; since 8+5 is
        /// not below 11, 'ghi' is added whole.
        /// </summary>
        private static string[] SplitToLines(string text, int maxLen)
        {
            var delimiters = new char[] { ' ', '\t' };
            var lines = new List<string>();
            var i = 0;

            while (i < text.Length)
            {
                // Skips leading blanks so no piece starts with a space or tab; blanks after the
                // last word move i to the end and add nothing.
                while ((i < text.Length) && delimiters.Contains(text[i]))
                    ++i;

                if (i + maxLen < text.Length)
                {
                    // Searches backward from i+maxLen over maxLen characters, i.e. positions i+1
                    // to i+maxLen; text[i] is already non-blank, so a found break always gives a
                    // non-empty piece of at most maxLen characters.
                    var lastDelimiter = text.LastIndexOfAny(delimiters, i + maxLen, maxLen);

                    if (lastDelimiter < 0) // no delimiters on remaining text
                    {
                        lines.Add(text.Substring(i, maxLen));
                        i += maxLen;
                    }
                    else
                    {
                        lines.Add(text.Substring(i, lastDelimiter - i));
                        i = lastDelimiter + 1;
                    }
                }
                else // i.e. remaining text is to be added all at once
                {
                    // Adding maxLen only needs to push i past the end to stop the loop.
                    lines.Add(text.Substring(i));
                    i += maxLen;
                }
            }

            return lines.ToArray();
        }

        private static void Print(string msg)
        {
            Console.Write(msg);
        }

        private static void PrintLine()
        {
            Console.WriteLine();
        }

        private static void PrintLine(string line)
        {
            Console.WriteLine(line);
        }

        private static void PrintLine(string line, params object[] args)
        {
            Console.WriteLine(line, args);
        }

        /// <summary>
        /// ResetColor restores the console's default colours so that later output is not red.
        /// </summary>
        private static void PrintErrorLine(string err)
        {
            Console.ForegroundColor = ConsoleColor.Red;
            Console.WriteLine(err);
            Console.ResetColor();
        }

        private static void PrintWarningLine(string wrn)
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(wrn);
            Console.ResetColor();
        }

        /// <summary>
        /// Messages starting with 'Warning' (case-sensitive) appear in yellow, others plain. A
        /// percentage line is printed only when progress is flagged available and lies within
        /// 0..100, whether or not a message was printed.
        /// </summary>
        private static void PrintMessage(ProgressMessageEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(e.Message))
            {
                if (e.Message.StartsWith("Warning"))
                    PrintWarningLine(e.Message);
                else
                    PrintLine(e.Message);
            }
            if ((e.ProgressAvailable) && (e.ProgressPercent >= 0) && (e.ProgressPercent <= 100))
                PrintLine("{0}%", e.ProgressPercent);
        }

        /// <summary>
        /// Unfolds AggregateException and UserAggregateException recursively, printing the outer
        /// message in red and then each inner exception after a blank line, so aggregates nested at
        /// any depth are listed in full; any other exception is formatted by
        /// TextHelper.FormatExceptionMessage.
        /// </summary>
        private static void PrintException(Exception ex)
        {
            if (ex is AggregateException agrEx)
            {
                PrintErrorLine(agrEx.Message);
                foreach (var inner in agrEx.InnerExceptions)
                {
                    PrintLine();
                    PrintException(inner);
                }
            }
            else if (ex is UserAggregateException userAgrEx)
            {
                PrintErrorLine(userAgrEx.Message);
                foreach (UserException inner in userAgrEx.InnerExceptions)
                {
                    PrintLine();
                    PrintException(inner);
                }
            }
            else
                PrintErrorLine(TextHelper.FormatExceptionMessage(ex));
        }

    }
}
