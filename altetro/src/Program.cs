namespace altetro
{
    using System;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>
    /// altetro's console start: the arguments that OperationConfig.ParseCommandLineArgs reads,
    /// e.g. "backup.7z Full", "/restore backup.7z" or "/manifest backup.7z". The job traces to the
    /// console until it ends; the exit code is 0 on success.
    /// </summary>
    public class Program
    {
        public class ProgramArgumentException : ArgumentException
        {
            public ProgramArgumentException(string message)
                : base(message)
            {
            }
        }

        public static int Main(string[] args)
        {
            OperationConfig config;
            try
            {
                config = OperationConfig.ParseCommandLineArgs(args);
            }
            catch (ProgramArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                return 2;
            }
            catch (Exception e)
            {
                // E.g. the archive that /restore names is missing: its own message, not the trace.
                Console.Error.WriteLine(e.GetBaseException().Message);
                return 1;
            }

            Trace.Listeners.Add(new ConsoleTraceListener());
            using (var archiver = new ValvivexArchiver(config))
            {
                bool? result;
                string progress;
                while (!(result = archiver.GetBackupStatus(out progress, 0, 0)).HasValue)
                {
                    Thread.Sleep(200);
                }

                if (!result.Value)
                    Console.Error.WriteLine(archiver.FailureMessage);
                return result.Value ? 0 : 1;
            }
        }
    }
}
