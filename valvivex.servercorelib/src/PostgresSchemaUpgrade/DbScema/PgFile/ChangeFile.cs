/*
 * Reads a change file, which is a SQLite database with a manifest table and a commands table. The
 * constructor opens a read-write connection that stays open for the object's lifetime.
 * SchemaVersion and SeparateDatabaseName query the manifest again on every access. GetChanges
 * streams the commands that are newer than a given version. Dispose closes the connection, so
 * every query, including enumerating GetChanges, must finish before it.
 */
namespace PostgresSchemaUpgrade.DbScema.PgFile {
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;

    public class ChangeFile : IDisposable {
        SQLiteConnection con;
        string schemaName;

        public ChangeFile(string changeFilePath) {
            // The schema name is the file name without its directory or extension, so a file named
            // brevir.pg gives "brevir".
            schemaName = System.IO.Path.GetFileNameWithoutExtension(changeFilePath);
            con = new SQLiteConnection(string.Format("Data Source={0};Read Only=False;Version=3", changeFilePath));
            con.Open();
        }

        public string SchemaName {
            get {
                return schemaName;
            }
        }

        /// <summary>
        /// Vraci cislo verze aplikovaneho schematu.
        /// </summary>
        /// <returns>cislo verze</returns>
        public int SchemaVersion {
            get {
                using (var cmd = con.CreateCommand()) {
                    cmd.CommandText = string.Format("SELECT value FROM manifest WHERE property='version'");
                    var scalar = cmd.ExecuteScalar();
                    // When there is no version row, ExecuteScalar returns null and Convert.ToInt32
                    // turns it into 0.
                    int schemaVersion = Convert.ToInt32(scalar);
                    return schemaVersion;
                }
            }
        }

        public string SeparateDatabaseName {
            get {
                using (var cmd = con.CreateCommand()) {
                    cmd.CommandText = string.Format("SELECT value FROM manifest WHERE property='separatedatabasename'");
                    var scalar = cmd.ExecuteScalar();
                    string databaseName = scalar != null ? scalar.ToString() : null;
                    // Without a manifest entry, two known schema names map to fixed databases; any
                    // other name stays null, and the caller then patches each database on its own.
                    if (databaseName == null) {
                        switch (SchemaName) {
                            case "brevir":
                                databaseName = "brevir";
                                break;

                            case "MedConnectCZ":
                                databaseName = "postgres";
                                break;
                        }
                    }
                    return databaseName;
                }
            }
        }

        public void Dispose() {
            con.Dispose();
        }

        /// <summary>
        /// This is a lazy iterator: the query runs only when enumeration starts, and the reader
        /// stays open until enumeration ends. The filter is strictly greater, so a reference
        /// version of 3 yields the commands for versions 4 and up, in ascending order.
        /// </summary>
        public IEnumerable<string> GetChanges(int refSchemaVersion) {
            using (var cmd = con.CreateCommand()) {
                cmd.CommandText = string.Format("SELECT command FROM commands WHERE version>@version ORDER BY version");
                cmd.Parameters.AddWithValue("@version", refSchemaVersion);
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var command = reader.GetString(0);
                        yield return command;
                    }
                }
            }
        }
    }
}
