/*
 * Builds and runs the database part of a restore as a queue of steps. The constructor reads the
 * archive's manifest and may queue a restore of the main database. It then resolves the filtered
 * archived databases against the ones present and queues a create, replace or drop step for each.
 * Init, Execute, Commit and Rollback are forwarded to the steps in queue order, and Execute first
 * makes sure a fixed set of login roles exists. Commit and Rollback trace a step's exception and
 * go on with the rest.
 */
namespace altetro
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Diagnostics;
    using System.Threading;
    using System.Xml;
    using Npgsql;
    using NpgsqlTypes;
    using PostgresSchemaUpgrade.Services;

    public class RestorerOperation : IOperation
    {
        private string connectionString;

        private IRestorerConfig oa;

        private TraceSource trace;

        /// <summary>
        /// Only enumerated and never dequeued, so each phase visits the same steps in the order
        /// they were added.
        /// </summary>
        private Queue<IOperation> sops = new Queue<IOperation>();

        public RestorerOperation(IRestorerConfig restoreConfig, System.Diagnostics.TraceSource trace, IDatabaseCollection databaseInfos)
        {
            this.oa = restoreConfig;
            this.trace = trace;
            this.connectionString = string.Format(
                    "Server=127.0.0.1;Port={2};Database=postgres;User ID={0};Password={1};Encoding=UTF8;CommandTimeout=180;Pooling=True;MaxPoolSize=2",
                    "valvivex",
                    new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword(),
                    oa.ResolvePostgressPort());
            if (string.IsNullOrEmpty(oa.ArchivePath))
            {
                throw new ArgumentNullException("Nebyl zadána cesta k archivu.");
            }

            var archivedCollection = new ManifestDocument(restoreConfig.ArchivePath);
            // The main database step, when included, is queued ahead of all the per-database
            // steps.
            if (!RestoreHelper.ExcludeGlobalDb(restoreConfig))
            {
                var iop = new PostgresDbRestoreMainDbOperation(trace, oa);
                this.sops.Enqueue(iop);
            }

            var filteredDatabaseCollection = new FilteredDatabaseCollection(archivedCollection, oa);
            // Create and Update become restore steps into a target name with its own G2 server URL
            // and manifest. Delete becomes a drop of the named database.
            var restorePostgresOperations = RestoreHelper.ResolveRestorePostgresOperations(databaseInfos, filteredDatabaseCollection, restoreConfig.RestoreStrategy);
            foreach (var op in restorePostgresOperations)
            {
                IOperation iop = null;
                switch (op.Operation)
                {
                    case RestoreHelper.RestoreCrudOperation.Create:
                        iop = new PostgresDbRestoreAndCreateOperation(
                            trace,
                            oa,
                            op.DatabaseName,
                            op.TargetG2ServerUrl.OriginalString,
                            op.TargetDatabaseName,
                            op.TargetManifestDoc);
                        break;

                    case RestoreHelper.RestoreCrudOperation.Update:
                        iop = new PostgresDbRestoreAndReplaceOperation(
                            trace,
                            oa,
                            op.DatabaseName,
                            op.TargetG2ServerUrl.OriginalString,
                            op.TargetDatabaseName,
                            op.TargetManifestDoc);
                        break;

                    case RestoreHelper.RestoreCrudOperation.Delete:
                        iop = new PostgresDbDropOperation(trace, oa, op.DatabaseName);
                        break;
                    default:    
                        // Any other verb fails the constructor, so no partly built queue is ever
                        // used.
                        throw new InvalidOperationException("default case");
                }

                this.sops.Enqueue(iop);
            }
        }

        public void Commit()
        {
            // A failing commit is traced and does not stop the later steps, so Commit does not
            // throw from a step.
            foreach (var operation in this.sops)
            {
                try
                {
                    operation.Commit();
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                }
            }
        }

        public void Execute(CancellationToken cancellationToken)
        {
	        using (var npgsqlConnection = new NpgsqlConnection(this.connectionString))
	        {
                npgsqlConnection.Open();
                // Each name is checked against pg_user and created only when missing, so repeated
                // runs do not fail on existing roles. The roles exist before any restore step
                // runs.
                foreach (var schema in new[] { 
                        "MedConnectCZ",
                        "ebooking",
                        "ecommunication",
                        "emessage",
                        "epn",
                        "eparafa",
                        "etrzby",
                        "ehs",
                        "servercore",
                        "brevir",
                        "neklepat",
                        "sukl",
                        "talkey",
                        "b2bdb",
                        "zdravel",
                        "erepository",
                        "eneschopenka",
		                "clickbox",
                        "ncc",
                        "integration",
                        "bradelix"
                    })
                {
                    if (!IsRoleCreated(schema, npgsqlConnection))
                    {
                        CreateRole(schema, npgsqlConnection);
                    }
                }
        	}

            // Unlike Commit and Rollback, a step's exception here stops the loop and propagates,
            // so later steps are not executed.
            foreach (var operation in this.sops)
            {
                operation.Execute(cancellationToken);
            }
        }

        public void Init(CancellationToken cancellationToken)
        {
            foreach (var operation in this.sops)
            {
                operation.Init(cancellationToken);
            }
        }

        public void Rollback()
        {
            // Steps roll back in the order they ran, not in reverse, and each failure is only
            // traced.
            foreach (var operation in this.sops)
            {
                try
                {
                    operation.Rollback();
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                }
            }
        }

        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", this.GetType().Name);
            foreach (var operation in this.sops)
            {
                w.WriteStartElement("sop");
                operation.WriteXml(w);
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// A name with upper-case letters is written quoted so PostgreSQL keeps its case; an
        /// all-lower-case name goes in bare. Example: MedConnectCZ becomes "MedConnectCZ", while
        /// ebooking stays as it is.
        /// </summary>
        private static void CreateRole(string schema, NpgsqlConnection conValvivex)
        {
            using (var npgsqlCommand = conValvivex.CreateCommand())
            {
                string roleName;
                if (schema.Equals(schema.ToLowerInvariant()))
                {
                    roleName = schema;
                }
                else
                {
                    roleName = "\"" + schema + "\"";
                }

                npgsqlCommand.CommandText = string.Format(
                    "CREATE ROLE {0} LOGIN PASSWORD '{1}' NOINHERIT VALID UNTIL 'infinity';",
                    roleName,
                    schema);
                npgsqlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Compares usename exactly, so the case-preserved role made by CreateRole is found.
        /// pg_user lists only roles with LOGIN, which CreateRole grants.
        /// </summary>
        private static bool IsRoleCreated(string schema, NpgsqlConnection conValvivex)
        {
            bool isCreated;
            using (var npgsqlCommand = conValvivex.CreateCommand())
            {
                npgsqlCommand.CommandText = "SELECT COUNT(*) FROM pg_catalog.pg_user WHERE usename = @schema";
                npgsqlCommand.Parameters.AddWithValue("@schema", schema);
                object count = npgsqlCommand.ExecuteScalar();
                isCreated = Convert.ToInt64(count) > 0L;
            }

            return isCreated;
        }
    }
}
