/*
 * Reads a change file stored as an SQLite database. SchemaVersion gives the version recorded in
 * its manifest table, and GetChanges yields the commands for versions above a given one. The
 * connection is opened in the constructor and held until Dispose, so instances must be disposed.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace valvivex.servercorelib
{
    internal class ChangeFile : IDisposable
    {
        private SQLiteConnection con;

        public ChangeFile(string changeFilePath)
        {
            con = new SQLiteConnection(String.Format("Data Source={0};Read Only=False;Version=3", changeFilePath));
            this.con.Open();
        }

        public int SchemaVersion
        {
            get
            {
                using (SQLiteCommand cmd = this.con.CreateCommand())
                {
                    cmd.CommandText = String.Format("SELECT value FROM manifest WHERE property='version'");
                    var result = cmd.ExecuteScalar();
                    // ExecuteScalar returns null when no version row exists, and Convert.ToInt32
                    // turns that into 0.
                    int schemaversion = Convert.ToInt32(result);
                    return schemaversion;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            con.Dispose();
        }

        #endregion

        /// <summary>
        /// This is an iterator: the query runs on the first MoveNext, and the reader closes when
        /// enumeration ends or the enumerator is disposed, so enumerate before disposing the
        /// ChangeFile. With refSchemaVersion 3, commands of version 4 and up come back in ascending
        /// version order.
        /// </summary>
        public IEnumerable<String> GetChanges(int refSchemaVersion)
        {
            using (var cmd = this.con.CreateCommand())
            {
                cmd.CommandText = String.Format("SELECT command FROM commands WHERE version>@version ORDER BY version");
                cmd.Parameters.AddWithValue("@version", refSchemaVersion);
                using (SQLiteDataReader Reader = cmd.ExecuteReader())
                {
                    while (Reader.Read())
                    {
                        String part = Reader.GetString(0);
                        yield return part;
                    }
                }
            }
        }
    }
}
