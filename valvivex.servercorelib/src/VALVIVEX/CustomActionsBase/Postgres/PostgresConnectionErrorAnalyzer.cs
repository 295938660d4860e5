/*
 * Logs the details of PostgreSQL connection failures through Trace and decides whether a failed
 * connection attempt may be retried. FailIfRetryIsNotPossible is the entry point. It checks a
 * deadline, has DumpException log the exception, then asks ResolveIsGivupNeeded whether the error
 * is fatal. It throws the original exception in either give-up case and returns normally
 * otherwise. The Dump methods walk the inner exception chain from Npgsql to IO to socket
 * exception, logging each level they recognize, and all output is gated by one shared
 * BooleanSwitch.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;

namespace VALVIVEX.CustomActionsBase.Postgres
{
    public class PostgresConnectionErrorAnalyzer
    {
        /// <summary>
        /// Switch named after the lower-cased class name; its default value "1" leaves tracing
        /// enabled unless the application configuration sets the switch otherwise, and its
        /// DisplayName prefixes every trace line.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(PostgresConnectionErrorAnalyzer).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(PostgresConnectionErrorAnalyzer).ToString(), "1");
        /// <summary>
        /// Logs only the inner exception and, when that is a SocketException, its native error
        /// code; both callers in this class have already written the IOException's own type and
        /// message.
        /// </summary>
        public static void DumpIOException(System.IO.IOException iolEx)
        {
            if (iolEx.InnerException != null)
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|iolEx.Inner|{1}|{2}", ssIntf.DisplayName, iolEx.InnerException.GetType().Name, iolEx.InnerException.Message));
                if (iolEx.InnerException is SocketException)
                {
                    SocketException socEx = (SocketException)iolEx.InnerException;
                    DumpSocketException(socEx);
                }
            }
        }

        /// <summary>
        /// Logs the server error code, which is empty when the exception is not a
        /// PostgresException, and the message. It then follows the inner exception at most two
        /// levels: an IOException goes to DumpIOException, which may reach a SocketException
        /// beneath it, while a direct SocketException is dumped at once.
        /// </summary>
        public static void DumpNpgsqlException(Npgsql.NpgsqlException npgsqlEx)
        {
            //http://www.postgresql.org/docs/8.1/static/errcodes-appendix.html
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|npgsqlEx|{1}|{2}", ssIntf.DisplayName, (npgsqlEx as Npgsql.PostgresException)?.Code, npgsqlEx.Message));
            if (npgsqlEx.InnerException != null)
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|npgsqlEx.Inner|{1}|{2}", ssIntf.DisplayName, npgsqlEx.InnerException.GetType().Name, npgsqlEx.InnerException.Message));
                if (npgsqlEx.InnerException is IOException)
                {
                    IOException iolEx = (IOException)npgsqlEx.InnerException;
                    DumpIOException(iolEx);
                }
                else
                {
                    if (npgsqlEx.InnerException is SocketException)
                    {
                        SocketException socEx = (SocketException)npgsqlEx.InnerException;
                        DumpSocketException(socEx);
                    }
                }
            }
        }

        public static void DumpSocketException(System.Net.Sockets.SocketException socEx)
        {
            //http://pic.dhe.ibm.com/infocenter/iseries/v7r1m0/topic/rzab6/connecterrorcodes.htm
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|socEx|{1}", ssIntf.DisplayName, socEx.NativeErrorCode));
        }

        /// <summary>
        /// Returns normally when another attempt may be made and rethrows ex otherwise. Example:
        /// with givupTime 10:00:30, a failure at 10:00:31 is rethrown without its details being
        /// dumped. At 10:00:29 a PostgresException with code 57P03 is logged and the method
        /// returns, while one with another code such as 42P01 is logged and rethrown.
        /// </summary>
        public static void FailIfRetryIsNotPossible(Exception ex, DateTime givupTime)
        {
            // DateTime comparison ignores Kind, so givupTime has to be expressed in local time
            // like DateTime.Now.
            if (DateTime.Now > givupTime)
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|retrying TOO LONG giving up...|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                throw ex;
            }
            PostgresConnectionErrorAnalyzer.DumpException(ex);
            bool isGivupNeeded = PostgresConnectionErrorAnalyzer.ResolveIsGivupNeeded(ex);
            if (isGivupNeeded)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only a PostgresException whose code is not null, empty or 57P03 yields true. IO, socket
        /// and any other non-Npgsql exceptions, and NpgsqlExceptions that carry no server code,
        /// count as retryable.
        /// </summary>
        public static bool ResolveIsGivupNeeded(Exception ex)
        {
            bool result = false;
            if (ex is Npgsql.NpgsqlException)
            {
                Npgsql.NpgsqlException npgsqlEx = (Npgsql.NpgsqlException)ex;
                switch ((npgsqlEx as Npgsql.PostgresException)?.Code)
                {
                    case null:
                    case "":
                    case "57P03":
                        //protoze se muze clovek otaset do restartu Postgres
                        break;
                    default:
                        result = true;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes a summary line with timestamp, full type name, message and inner type name, then
        /// dispatches on the outer type; the checks are exclusive, so an NpgsqlException is never
        /// also dumped as an IOException or SocketException.
        /// </summary>
        private static void DumpException(Exception ex)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|ex|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ex.GetType(), ex.Message, ex.InnerException != null ? ex.InnerException.GetType().Name : null));

            if (ex is Npgsql.NpgsqlException)
            {
                DumpNpgsqlException((Npgsql.NpgsqlException)ex);
            }
            else
            {
                if (ex is IOException)
                {
                    DumpIOException((IOException)ex);
                }
                else
                {
                    if (ex is SocketException)
                    {
                        PostgresConnectionErrorAnalyzer.DumpSocketException((SocketException)ex);
                    }
                }
            }
        }
    }
}
