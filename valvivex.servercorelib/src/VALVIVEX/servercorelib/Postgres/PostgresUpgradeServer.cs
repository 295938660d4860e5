/*
 * Runs PostgreSQL migrations on one background thread for requests made through WCF web
 * operations. UpgradePostgres queues a request only while PG_VERSION still shows version 9, starts
 * the worker on the first such request, and answers at once with an empty result. The worker takes
 * requests one at a time and passes each to PostgresUpgrade.PerformMigrationIfNeeded with the
 * shared cancellation token. UpgradePostgresStatus reports whether migration is still needed and
 * whether the worker is busy. Dispose cancels the token, disposes the queue, and interrupts and
 * joins the worker.
 */
using valvivex.lib;
using PostgresSchemaUpgrade.DbScema;
using PostgresSchemaUpgrade.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceModel.Web;
using System.Text;
using System.Threading;
using System.Xml;

namespace valvivex.servercorelib.Postgres
{
    public class PostgresUpgradeServer : IDisposable
    {
        private static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(PostgresUpgradeServer).Name.ToLowerInvariant(), String.Format("Protokoluje rozhraní {0}", typeof(PostgresUpgradeServer)), "1");

        private Thread migradeThread;
        
        /// <summary>
        /// This token is shared by every migration the worker runs and is cancelled only in
        /// Dispose.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();

        /// <summary>
        /// Items are request ids passed on to PerformMigrationIfNeeded; UpgradePostgres always adds
        /// 0.
        /// </summary>
        private BlockingCollection<int> requestQueue = new BlockingCollection<int>();

        /// <summary>
        /// Written by the worker thread and read by status calls on other threads, hence volatile.
        /// </summary>
        private volatile bool upgradePostgresJobInProgress = false;

        /// <summary>
        /// Cancelling first lets a running migration stop at its next token check. Interrupting the
        /// thread makes a waiting Take throw, which ends the worker loop, and Join then waits for
        /// the worker to finish. Any exception here is logged, not thrown.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (cts != null)
                {
                    cts.Cancel();
                }
                if (requestQueue != null)
                {
                    requestQueue.Dispose();
                }

                if (migradeThread != null)
                {
                    
                    migradeThread.Interrupt();
                    migradeThread.Join();
                }
            }
            catch (Exception exc)
            {
                Logger.WriteToLog(ssIntf, String.Format("Exception during PostgresUpgradeServer.Dispose: {0}", exc.ToString()));

            }
        }
               
        /// <summary>
        /// Returns the fixed &lt;result/&gt; body whether or not anything was queued; progress has
        /// to be polled through UpgradePostgresStatus.
        /// </summary>
        public System.IO.Stream UpgradePostgres()
        {
            Logger.WriteToLog(ssIntf, "+Auth.UpgradePostgres");

            var cts = new CancellationTokenSource();
            CancellationToken cancellationToken = cts.Token;
            var container = new ValvivexContainer();
            var valvivexServerConfig = container.Resolve<IValvivexServerConfig2>();
            var pgsql = Path.Combine(valvivexServerConfig.ResolveValvivexServerRootDir(), "data", "pgsql");
            bool needsMigration = PostgresUpgrade.IsPgMigrationNeeded(pgsql);
            if (needsMigration)
            {
                // The worker is started lazily and never replaced, so one thread serves every
                // later request.
                if (this.migradeThread == null)
                {
                    this.migradeThread = new Thread(UpgradePostgresJob);
                    this.migradeThread.Start();
                }

                // Every call while migration is needed adds another item. Later items check
                // PG_VERSION again inside PerformMigrationIfNeeded, so they migrate only if the
                // directory still needs it.
                this.requestQueue.Add(0);
            }

            WebOperationContext.Current.OutgoingResponse.ContentType = "text/xml;charset=utf-8";
            ixberen.ValvivexServerConfig config = new ixberen.ValvivexServerConfig();
            lib.IDatabaseClusterManager clusterManager = new servercore.AisSubscribers();
            string xmlResult = @"<result/>";
            byte[] xmlResultBin = Encoding.UTF8.GetBytes(xmlResult);
            MemoryStream retVal = new MemoryStream(xmlResultBin);
            Logger.WriteToLog(ssIntf,"-Auth.UpgradePostgres", xmlResultBin.Length);

            return retVal;
        }
               
        /// <summary>
        /// Builds a result element whose isMigrationNeeded and upgradePostgresJobInProgress
        /// attributes hold XmlConvert's "true" or "false". The stream is rewound so the caller
        /// reads it from the start.
        /// </summary>
        public System.IO.Stream UpgradePostgresStatus()
        {
            Logger.WriteToLog(ssIntf, "+Auth.UpgradePostgresStatus");

            var cts = new CancellationTokenSource();
            CancellationToken cancellationToken = cts.Token;
            var container = new ValvivexContainer();
            var valvivexServerConfig = container.Resolve<IValvivexServerConfig2>();
            var pgsql = Path.Combine(valvivexServerConfig.ResolveValvivexServerRootDir(), "data", "pgsql");

            bool needsMigration = PostgresUpgrade.IsPgMigrationNeeded(pgsql);

            var doc = new XmlDocument() { XmlResolver = null }; ;
            doc.AppendChild(doc.CreateElement("result"));
            doc.DocumentElement.SetAttribute("isMigrationNeeded", XmlConvert.ToString(needsMigration));
            doc.DocumentElement.SetAttribute("upgradePostgresJobInProgress", XmlConvert.ToString(upgradePostgresJobInProgress));

            var response = new MemoryStream();
            doc.Save(response);
            response.Seek(0, SeekOrigin.Begin);


            Logger.WriteToLog(ssIntf, String.Format("+Auth.UpgradePostgresStatus|{0}", doc?.OuterXml));
            return response;
        }

        /// <summary>
        /// Worker loop. Take blocks until a request arrives, and an exception from it, after
        /// disposal or an interrupt, ends the loop. Exceptions from a migration, including
        /// OperationCanceledException after Dispose cancels, are logged and the loop goes back to
        /// Take. The in-progress flag is set around each call and cleared in finally.
        /// </summary>
        private void UpgradePostgresJob()
        {
            Logger.WriteToLog(ssIntf, String.Format("+UpgradePostgresJob"));
            try
            {

                var trace = new TraceSource("UpgradePostgresJob");
                trace.Switch.Level = SourceLevels.All;
                // Sends this TraceSource's output, including the tools' stdout and stderr lines,
                // to the same listeners as System.Diagnostics.Trace.
                trace.Listeners.AddRange(Trace.Listeners);
                var token = cts.Token;

                var container = new ValvivexContainer();
                var config = container.Resolve<IValvivexServerConfig2>();

                while (true)
                {
                    int request = 0;
                    try
                    {
                        request = this.requestQueue.Take();
                    }
                    catch (Exception)
                    {
                        Logger.WriteToLog(ssIntf, "exception during requestQueue.Take");
                        break;
                    }
                    upgradePostgresJobInProgress = true;
                    try
                    {
                        PostgresUpgrade.PerformMigrationIfNeeded(trace, config, request, token);
                    }
                    catch (Exception exc)
                    {
                        Logger.WriteToLog(ssIntf, "UpgradePostgresJob.PerformMigrationIfNeeded.EX|" + exc.ToString());
                    }
                    finally
                    {
                        upgradePostgresJobInProgress = false; 
                    }
                }
                
            }
            catch (Exception exc)
            {
               Logger.WriteToLog(ssIntf,"UpgradePostgresJob.EX|"+exc.ToString());
            }
            Logger.WriteToLog(ssIntf, String.Format("-UpgradePostgresJob"));
        }
    }
}
