/*
 * Finds surplus empty databases among those sharing an AIS URL and retires them by renaming.
 * Callers build one MedicusDbEntry per database with Create, which probes four tables for rows.
 * They pass the entries to DetermineDbsForDelete and hand each returned name to DeleteDatabase.
 * Within each URL group of more than one database, the empty ones are selected, but when the whole
 * group is empty its first entry is kept. DeleteDatabase ends other sessions on a database whose
 * name starts with "ais" and renames it to the same name with a "mis" prefix; other names are left
 * untouched.
 */
using Npgsql;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PostgresSchemaUpgrade.DbScema
{
    public class MedicusHelper
    {
        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(MedicusHelper).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(MedicusHelper).ToString(), "1");

        public static MedicusDbEntry Create(string datname, string aisUrl, NpgsqlConnection con)
        {
            // The connection must point at the database being classified, since the probe reads
            // that database's tables.
            bool isEmpty = IsDatabaseEmpty(con);

            return new MedicusDbEntry(datname, aisUrl, isEmpty);
        }

        public static void DeleteDatabase(PostgresSchemaUpgrade.Postgres.DatabaseConnectionFactory factory, valvivex.lib.IValvivexServerConfig2 valvivexServerConfig, string dbName)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+DeleteDatabase|{1}|{2}", ssIntf.DisplayName, System.DateTime.Now.ToString("o"), dbName));
            // Only names beginning with "ais" are processed; any other name just produces the
            // entry and exit trace lines.
            if (dbName.StartsWith("ais"))
            {
                using (NpgsqlConnection con = factory.CreateGloalConnection(valvivexServerConfig))
                {
                    //PostgreSQL 9.2 introduced procpid->pid column rename
                    string columnName = con.PostgreSqlVersion >= new Version("9.2") ? "pid" : "procpid";

                    // Ends every other backend connected to the target database, which PostgreSQL
                    // requires before a database can be renamed; pg_backend_pid() excludes the
                    // session issuing the command.
                    string terminateCmd = string.Format(
                        "SELECT pg_terminate_backend({0}) FROM pg_stat_activity WHERE {0} <> pg_backend_pid() AND datname=@dbName;"
                        , columnName
                        );

                    using (var cmd = con.CreateCommand())
                    {
                        // Replaces the first three characters, so "aisdemo" becomes "misdemo".
                        string medicusDb = "mis" + dbName.Substring(3);

                        string renameCmd = string.Format(
                            "ALTER DATABASE \"{0}\" RENAME TO \"{1}\""
                            , dbName.Replace("\"", "\"\"")
                            , medicusDb.Replace("\"", "\"\"")
                            );

                        // Both statements go in one command text, so the rename runs right after
                        // the terminations in the same round trip; @dbName is bound only in the
                        // first statement.
                        cmd.CommandText = terminateCmd + renameCmd;
                        cmd.Parameters.AddWithValue("@dbName", dbName);
                        System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|DeleteDatabase before execute|{1}|{2}|{3}", ssIntf.DisplayName, System.DateTime.Now.ToString("o"), dbName, medicusDb));
                        cmd.ExecuteNonQuery();
                        System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|DeleteDatabase done|{1}|{2}|{3}", ssIntf.DisplayName, System.DateTime.Now.ToString("o"), dbName, medicusDb));
                    }
                }
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-DeleteDatabase|{1}|{2}", ssIntf.DisplayName, System.DateTime.Now.ToString("o"), dbName));
        }

        public static string[] DetermineDbsForDelete(Queue<MedicusDbEntry> dbs)
        {
            Queue<string> result = new Queue<string>();
            // Grouping uses the exact AisUrl string; each group is judged on its own, and its
            // selections are appended to one combined list.
            var groups = GroupByAisUrl(dbs);

            foreach (var group in groups)
            {
                Trace.WriteLine(string.Format("MedicusDb group {0}. Databases: {1}", group.Key, group.Value.Count));

                string[] dbsToEliminate = DatabasesToEliminate(group.Value);
                foreach (var it in dbsToEliminate)
                    result.Enqueue(it);
            }

            return result.ToArray();
        }

        private static string[] DatabasesToEliminate(List<MedicusDbEntry> dbs)
        {
            Queue<string> result = new Queue<string>();

            Trace.WriteLine(string.Format("DatabasesInGroup count {0}", dbs.Count));

            // A database that is alone in its group is never selected, even when empty.
            if (dbs.Count > 1)
            {
                foreach (var db in dbs)
                {
                    Trace.WriteLine(string.Format("Inspecting db {0}", db.DbName));
                    if (db.IsEmpty)
                    {
                        Trace.WriteLine(string.Format("Is empty - eliminating {0}", db.DbName));
                        result.Enqueue(db.DbName);
                    }
                }
            }

            Trace.WriteLine(string.Format("DatabasesToEliminate count {0}", result.Count));

            //Pokud je pro dane URL vsechny databaze prazdne, pak nechej jednu nasi
            if (result.Count > 0 && dbs.Count == result.Count)
            {
                // Dequeue drops the first empty entry in input order. So a group of three empty
                // databases returns two names, and a group of three with one populated database
                // returns its two empty ones.
                string nasi = result.Dequeue();
                Trace.WriteLine(string.Format("Survived db {0}", nasi));
            }

            return result.ToArray();
        }

        private static Dictionary<string, List<MedicusDbEntry>> GroupByAisUrl(Queue<MedicusDbEntry> dbs)
        {
            Dictionary<string, List<MedicusDbEntry>> result = new Dictionary<string, List<MedicusDbEntry>>();

            foreach (var db in dbs)
            {
                List<MedicusDbEntry> inner;
                // The default comparer puts URLs that differ only in case into separate groups,
                // and a null AisUrl makes TryGetValue throw.
                if (!result.TryGetValue(db.AisUrl, out inner))
                {
                    inner = new List<MedicusDbEntry>();
                    result.Add(db.AisUrl, inner);
                }
                inner.Add(db);
            }

            return result;
        }

        private static bool IsDatabaseEmpty(NpgsqlConnection con)
        {
            bool result = false;
            using (NpgsqlCommand cmd = con.CreateCommand())
            {
                // COUNT returns bigint, so the sum arrives as a long; if any of the tables is
                // missing, the query fails and the exception leaves Create.
                cmd.CommandText = "SELECT (SELECT COUNT(*) FROM clickbox.institutions)+(SELECT COUNT(*) FROM integration.doctor)+(SELECT COUNT(*) FROM integration.patient)+(SELECT COUNT(*) FROM integration.workplace);";
                var counter = cmd.ExecuteScalar();
                // Only a boxed long zero matches, so a single row in any of the four tables marks
                // the database as not empty.
                result = 0L.Equals(counter);
            }
            return result;
        }

        /// <summary>
        /// Immutable snapshot of one database's name, AIS URL and emptiness, used as the grouping
        /// input.
        /// </summary>
        public class MedicusDbEntry
        {
            public readonly string AisUrl;
            public readonly string DbName;
            public readonly bool IsEmpty;

            public MedicusDbEntry(string dbName, string aisUrl, bool isEmpty)
            {
                this.DbName = dbName;
                this.AisUrl = aisUrl;
                this.IsEmpty = isEmpty;
            }
        }
    }
}
