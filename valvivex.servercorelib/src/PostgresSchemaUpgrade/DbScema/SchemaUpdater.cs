/*
 * Applies .pg change files to PostgreSQL databases. The two public entry points differ only in
 * whether they start the Postgres service before listing the databases. Both wrap any failure in
 * DbUpdaterApplyException and pass the database ids to UpdateServiceSchemaInternal. That method
 * collects the change files and builds patches through SchemaFactory, either once per listed
 * database or once for a separate database. It queues a DbUpdaterApply for each patch, executes
 * all of them, then commits all of them, disposes each one, and finally calls DbPatcher.
 */
namespace PostgresSchemaUpgrade.DbScema {
    using System;
    using System.Collections.Generic;
    using Npgsql;
    using Services;

    /// <summary>
    /// Updater verzí DB struktury.
    /// Poèítá se, že verze je uložena jako položka 'version' v tabulce 'manifest'.
    /// Èísla verzí DB musejí být uspoøádány vzestupnì.
    /// </summary>
    public class SchemaUpdater {
        public static void UpdateServiceSchema(valvivex.lib.IValvivexServerConfig2 valvivexServerConfig, string serviceDir) {
            System.Diagnostics.Trace.WriteLine(string.Format("+UpdateServiceSchema|{0}", serviceDir));
            try {
                var cts = new System.Threading.CancellationTokenSource();
                var cancellationToken = cts.Token;
                PostgresControlService postgresControlService = new PostgresControlService(valvivexServerConfig.ResolveValvivexServerRootDir(), valvivexServerConfig.ResolvePostgressPort(), valvivexServerConfig.GetPostgresSuperUserPassword());
                // The service is started first, and the database list is fetched through the
                // variant that waits for startup.
                postgresControlService.Start(cancellationToken);
                var databaseConnectionFactory = new Postgres.DatabaseConnectionFactory();
                var dbIds = databaseConnectionFactory.GetDatabaseListWithWaitForStartup(valvivexServerConfig, cancellationToken);
                UpdateServiceSchemaInternal(valvivexServerConfig, serviceDir, databaseConnectionFactory, dbIds);
            } catch (NpgsqlException ex) {
                throw new DbUpdaterApplyException(ex);
            } catch (Exception ex) {
                throw new DbUpdaterApplyException(ex);
            }

            // The closing trace line is written only on success, because every failure leaves
            // through the throw above.
            System.Diagnostics.Trace.WriteLine(string.Format("-UpdateServiceSchema"));
        }

        /// <summary>
        /// For use when Postgres is already running; apart from the startup step, the flow matches
        /// UpdateServiceSchema, down to the same trace labels.
        /// </summary>
        public static void UpdateServiceSchemaWithoutPgStartup(valvivex.lib.IValvivexServerConfig2 valvivexServerConfig, string serviceDir) {
            System.Diagnostics.Trace.WriteLine(string.Format("+UpdateServiceSchema|{0}", serviceDir));
            try {
                var databaseConnectionFactory = new Postgres.DatabaseConnectionFactory();
                var dbIds = databaseConnectionFactory.GetDatabaseList(valvivexServerConfig);
                UpdateServiceSchemaInternal(valvivexServerConfig, serviceDir, databaseConnectionFactory, dbIds);
            } catch (NpgsqlException ex) {
                throw new DbUpdaterApplyException(ex);
            } catch (Exception ex) {
                throw new DbUpdaterApplyException(ex);
            }

            System.Diagnostics.Trace.WriteLine(string.Format("-UpdateServiceSchema"));
        }

        private static void UpdateServiceSchemaInternal(valvivex.lib.IValvivexServerConfig2 valvivexServerConfig, string serviceDir, Postgres.DatabaseConnectionFactory databaseConnectionFactory, Guid[] dbIds) {
            string binDir = System.IO.Path.Combine(valvivexServerConfig.ResolveValvivexServerRootDir(), "bin");

            IEnumerable<string> files;
            // With no service directory given, each immediate subdirectory of bin is searched for
            // .pg files; bin itself and deeper levels are not searched.
            if (string.IsNullOrEmpty(serviceDir)) {
                List<string> patchFiles = new List<string>();

                string[] dirs = System.IO.Directory.GetDirectories(binDir);
                foreach (var dir in dirs) {
                    string[] files1 = System.IO.Directory.GetFiles(dir, "*.pg");
                    patchFiles.AddRange(files1);
                }

                files = patchFiles;
            } else {
                string serviceBinDir = System.IO.Path.Combine(binDir, serviceDir);
                files = System.IO.Directory.GetFiles(serviceBinDir, "*.pg");
            }

            // The queue keeps the order of files, then databases, and both the execute and commit
            // loops follow that order.
            Queue<DbUpdaterApply> updaters = new Queue<DbUpdaterApply>();
            try {

                foreach (string file in files) {
                    // Each change file is closed as soon as its patches are generated for every
                    // target database.
                    using (var changeFile = new PgFile.ChangeFile(file)) {

                        string separateDatabaseName = changeFile.SeparateDatabaseName;
                        if (separateDatabaseName == null) {

                            /// patch vlastni databaze
                            foreach (var dbId in dbIds) {
                                var schemaFactory = new SchemaFactory();
                                var patch = schemaFactory.GeneratePatch(databaseConnectionFactory, valvivexServerConfig, changeFile, dbId);
                                // A null patch means nothing needs applying to that database, so
                                // no updater is queued for it.
                                if (patch != null) {
                                    var updaterApply = new DbUpdaterApply(valvivexServerConfig, databaseConnectionFactory, patch);
                                    updaters.Enqueue(updaterApply);
                                }
                            }
                        } else {

                            /// patch separatni databaze
                            var schemaFactory = new SchemaFactory();
                            // Guid.Empty stands in for a database id when the change file targets
                            // a separate database.
                            var patch = schemaFactory.GeneratePatch(databaseConnectionFactory, valvivexServerConfig, changeFile, Guid.Empty);
                            if (patch != null) {
                                var updaterApply = new DbUpdaterApply(valvivexServerConfig, databaseConnectionFactory, patch);
                                updaters.Enqueue(updaterApply);
                            }
                        }
                    }
                }

                /// explicitni execute, aby se vvystup dostal do trace
                foreach (var updaterApply in updaters) {
                    // All updaters execute before any commit, so if an Execute throws, nothing has
                    // been committed yet and the finally block only disposes.
                    updaterApply.Execute();
                }

                /// explicitny commit - explicitni commit musi nastat pred stopnutim postgre, jinak bude nefunkcni
                foreach (var updaterApply in updaters) {
                    try {
                        // If one commit fails, the exception is traced and rethrown. Updaters
                        // earlier in the queue are already committed, and later ones are never
                        // committed.
                        updaterApply.Commit();
                    } catch (Exception ex) {
                        System.Diagnostics.Trace.WriteLine(ex.ToString());
                        throw;
                    }
                }

            } finally {
                foreach (var updaterApply in updaters) {
                    try {
                        // Dispose errors are only traced, so each updater still gets disposed and
                        // an exception already in flight is not replaced.
                        updaterApply.Dispose();
                    } catch (Exception ex) {
                        System.Diagnostics.Trace.WriteLine(ex.ToString());
                    }
                }
            }

            // Runs only after every commit has succeeded, using the same list of database ids.
            DbPatcher.PatchMedicusDbsIfNeeded(databaseConnectionFactory, valvivexServerConfig, dbIds);
        }

    }
}
