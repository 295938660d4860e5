/*
 * Opens one database chosen by the extension of a moniker and runs table-level operations on it by
 * building SQL text. The constructor picks a schema reader: ".db3" uses Fs.SchemaReader and can
 * create a fresh file, ".pg" uses Pg.SchemaReader and may reuse one from a cache, and ".ms" uses
 * Ms.SchemaReader. That reader is the shared state for every method. It hands out connections,
 * reports column names and types, and tells which SQL dialect to emit. Many methods open their own
 * connection, build a SELECT with dialect-specific TOP or LIMIT, and bind typed parameters. The
 * rest hand the work to a SqlDatabaseConnection built over this instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Text;
using System.IO;
using valvivex.lib;
using MSQL.Fs;
using MSQL.Pg;
using MSQL.Ms;
using System.Diagnostics;
using System.Xml;

namespace MSQL {
  /// <summary>
  /// Wraps one schema reader and exposes create, alter, drop, existence, insert and key-ordered
  /// navigation calls; each call opens and disposes its own connection, so no connection is held
  /// between calls.
  /// </summary>
  public class SqlDatabase : ISqlDatabase {
    #region trace
    /// <summary>
    /// Trace switch with default "0", so it is off unless configuration turns it on; when on, the
    /// constructor writes its arguments to the trace output.
    /// </summary>
    static BooleanSwitch/*!*/ ssIntf = new BooleanSwitch(typeof(SqlDatabase).Name, "Protokoluje cinnost tridy SqlDatabase", "0");
    static BooleanSwitch/*!*/ ssIntfData = new BooleanSwitch(typeof(SqlDatabase).Name + "Data", "Protokoluje cinnost tridy SqlDatabaseData", "0");
    #endregion

    /// <summary>
    /// Set exactly once by the constructor, never reassigned afterwards, and released by Dispose;
    /// every other member depends on it.
    /// </summary>
    ISchemaReader schr;
    /// <summary>
    /// The moniker exactly as passed, while the extension used to choose the backend is lowercased,
    /// so "Data.DB3" still selects the ".db3" branch.
    /// </summary>
    public readonly string Moniker;

    public SqlDatabase(string baseDir, string moniker, bool createNew, string parameters, IValvivexServerConfig valvivexServerConfig):this(baseDir,moniker,createNew,parameters,valvivexServerConfig,null){}
    /// <summary>
    /// Throws ArgumentException for any extension other than ".db3", ".pg" or ".ms". The parameters
    /// XML is only read for a new ".db3" database, and schemaReaderCache is only consulted for
    /// ".pg".
    /// </summary>
    public SqlDatabase(string baseDir, string moniker, bool createNew, string parameters, IValvivexServerConfig valvivexServerConfig, ISchemaReaderCache schemaReaderCache) {
      // The trace line holds the switch name, an ISO 8601 round-trip timestamp and the constructor
      // arguments, separated by '|'.
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|SqlDatabase.SqlDatabase|{1}|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), baseDir, moniker, createNew, parameters));

      Moniker = moniker;
      // Path.GetExtension keeps the leading dot, so the cases below compare against ".db3", ".pg"
      // and ".ms".
      var moniker_ext = Path.GetExtension(moniker).ToLowerInvariant();
      switch (moniker_ext) {
        case ".db3": {
            var filename = Path.Combine(baseDir, moniker);
            // With createNew the existing file is deleted before Fs.SchemaReader is built, so the
            // reader starts from an empty database rather than old contents. Without createNew, a
            // file of zero length is rejected with ArgumentException.
            if (File.Exists(filename)) {
              var fi = new FileInfo(filename);
              if (createNew)
                fi.Delete();
              else if (!fi.Exists)
                throw new ArgumentException(string.Format("Není možné připojit databázový soubor {0}. Soubor neexistuje.", filename), "databaseFile");
              else if (fi.Exists && fi.Length == 0)
                throw new ArgumentException(string.Format("Není možné připojit databázový soubor {0}. Soubor je prázdný.", filename), "databaseFile");
            }
          }
          // The Fs reader is built after any deletion above, since it receives createNew and works
          // on the same file name.
          schr = new Fs.SchemaReader(moniker, createNew, baseDir, valvivexServerConfig);
          if (createNew) {
            // Initial setup for a new file runs on a short-lived connection that is disposed
            // before the constructor returns.
            using (var con = schr.CreateConnection()) {
              // The logger only wraps the Open call; it is disposed as soon as Open returns, so
              // later commands on this connection are outside its scope.
              using (new DbConnectionLogger(con))
                con.Open();
              if (parameters != null) {
                var document = new XmlDocument();
                // Clearing XmlResolver stops XmlDocument from fetching external DTDs or entities
                // while parsing the parameters string.
                document.XmlResolver = null;
                // Only the root element's attributes are read; invalid XML makes LoadXml throw,
                // which aborts construction after the file has been created.
                document.LoadXml(parameters);
                var disableJournal = document.DocumentElement.GetAttribute("disableJournal");
                // XmlConvert.ToBoolean accepts "true"/"1" and "false"/"0" and throws on any other
                // text. A missing or empty attribute leaves journaling unchanged. For example, <p
                // disableJournal="1"/> turns the journal off.
                if (!string.IsNullOrEmpty(disableJournal) && XmlConvert.ToBoolean(disableJournal)) {
                  using (var cmd = con.CreateCommand()) {
                    cmd.CommandText = "PRAGMA journal_mode = OFF";
                    cmd.ExecuteNonQuery();
                  }
                }
              }
              using (var cmd = con.CreateCommand()) {
                cmd.CommandText = "PRAGMA user_version=0";
                cmd.ExecuteNonQuery();
              }
            }
          }
          break;
        case ".pg":
          ISchemaReader readerFromCache;
          // The cache is tried with all four construction arguments. On a miss, or when no cache
          // was given, a new Pg reader is built and, if a cache exists, stored under the same
          // arguments, so later instances with equal arguments receive this reader.
          if (schemaReaderCache == null || !schemaReaderCache.TryGetSchemaReader(moniker, createNew, baseDir, valvivexServerConfig, out readerFromCache)) {
            readerFromCache = new Pg.SchemaReader(moniker, createNew, baseDir, valvivexServerConfig);
            if (schemaReaderCache != null)
              schemaReaderCache.SetSchemaReader(moniker, createNew, baseDir, valvivexServerConfig, readerFromCache);
          }
          schr = readerFromCache;
          break;
        case ".ms":
          // No cache and no file checks here; the Ms reader gets the same four arguments as the
          // others.
          schr = new Ms.SchemaReader(moniker, createNew, baseDir, valvivexServerConfig);
          break;
        default:
          // The message includes the lowercased extension, for example "" when the moniker has no
          // dot at all.
          throw new ArgumentException(string.Format("Zadaný moniker ({0}) je neznámého typu.", moniker_ext), "moniker");
      }
    }

    /// <summary>
    /// Exposes the reader so SqlDatabaseConnection and callers can reach the schema, the dialect
    /// helper and connections.
    /// </summary>
    public ISchemaReader Schema { get { return schr; } }

    #region ISqlDatabase Members

    /// <summary>
    /// The description is placed verbatim between parentheses. For example, ("T", "a INT, b TEXT")
    /// runs "CREATE TABLE T (a INT, b TEXT);". Names and description are not quoted or escaped.
    /// </summary>
    public void CreateTable(string tableName, string description) {
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();
        var sb = new StringBuilder();
        sb.AppendFormat("CREATE TABLE {0} (", tableName);
        sb.Append(description);
        sb.Append(");");

        var createSql = sb.ToString();
        var parameters = new SqlP[0];
        
        // Runs with no transaction and an empty parameter array, because the whole statement is
        // literal text.
        Sql.ExecuteNonQuery(con, null, createSql, parameters);
      }
      // The schema is reloaded after the connection is disposed, so later calls that look up
      // column types see the new table.
      schr.LoadSchema();
    }

    /// <summary>
    /// The description follows the table name directly. For example, ("T", "ADD COLUMN c INT") runs
    /// "ALTER TABLE T ADD COLUMN c INT".
    /// </summary>
    public void AlterTable(string tableName, string description) {
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();
        var sb = new StringBuilder();
        sb.AppendFormat("ALTER TABLE {0} ", tableName);
        sb.Append(description);

        var alterSql = sb.ToString();
        var parameters = new SqlP[0];

        Sql.ExecuteNonQuery(con, null, alterSql, parameters);
      }
      // As after CREATE, the schema is reloaded so that later calls know the changed columns.
      schr.LoadSchema();
    }

    /// <summary>
    /// Runs "DROP TABLE name" on its own connection; unlike CreateTable and AlterTable, no
    /// LoadSchema call follows here.
    /// </summary>
    public void DropTable(string tableName) {
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();
        var sb = new StringBuilder();
        sb.AppendFormat("DROP TABLE {0}", tableName);

        var dropSql = sb.ToString();
        var parameters = new SqlP[0];

        Sql.ExecuteNonQuery(con, null, dropSql, parameters);
      }
    }

    public bool exist(string tableName, string[] colNames, object[] values, IDbTransaction trans, string[] ixColumnNames, IDbConnection con) {
      var columnList = new SqlColumnList(colNames, values);

      var sb = new StringBuilder();
      sb.Append("SELECT ");
      if (schr.Helper.Dialect == SqlDialect.Mssql)
        sb.Append("TOP 1 ");
      sb.AppendFormat("1 FROM {0}", tableName);
      {
        var dm = new Separator(" WHERE ", " AND ");
        foreach (var ixColumnName in ixColumnNames) {
          // The first condition is preceded by " WHERE " and later ones by " AND ". An empty
          // ixColumnNames leaves no WHERE clause, so any row in the table counts.
          sb.AppendFormat("{0}{1}=@{1}", dm, ixColumnName);
        }
      }
      if (schr.Helper.Dialect == SqlDialect.Sqlite)
        sb.Append(" LIMIT 1");

      var sql = sb.ToString();
      var param = new SqlP[ixColumnNames.Length];
      for (var i = 0; i < ixColumnNames.Length; i++) {
        var name = ixColumnNames[i];
        var inputValue = columnList[name];
        var columnType = schr.GetColumnType(tableName, name);
        param[i] = new SqlP("@" + name, schr.GetColumnDataType(tableName, name), SchemaReader.ChangeType(inputValue, columnType));
      }
      
      // A scalar of long or int greater than zero means true. Null or DBNull, meaning no row was
      // found, gives false. Any other value type throws InvalidOperationException naming that
      // type.
      var value = Sql.ExecuteScalar(con, null, sql, param);
bool retval = false;
if (value != null && !DBNull.Value.Equals(value)) {
  if (value is long)
    retval = (long)value > 0;
  else if (value is int)
    retval = (int)value > 0;
  else
    throw new InvalidOperationException(string.Format("Neocekavany typ u příkazu SELECT 1 ({0})", value.GetType().Name));
}
return retval;
    }

    /// <summary>
    /// The connection wrapper is disposed by the using block after Exist returns its result.
    /// </summary>
    public bool Exist(string tableName, string[] colNames, object[] values) {
      using (var db = new SqlDatabaseConnection(this)) {
        return db.Exist(tableName, colNames, values);
      }; 
    }

    /// <summary>
    /// Uses the table's super-index columns as the match key, so it is true when any row shares
    /// those column values, whatever its remaining key columns hold.
    /// </summary>
    public bool ExistAny(string tableName, string[] colNames, object[] values) {
      bool retval;
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();

        var ixColumnNames = schr.GetSuperIndexColumnNames(tableName);

        retval = exist(tableName, colNames, values, null, ixColumnNames, con);
      }
      return retval;
    }

    /// <summary>
    /// Delegates to a temporary SqlDatabaseConnection; values is passed by ref so the wrapper can
    /// replace the array with the row it reads.
    /// </summary>
    public bool Get(string tableName, string[] columnNames, ref object[] values) {
      using (var db = new SqlDatabaseConnection(this)) {
        return db.Get(tableName, columnNames, ref values);
      }
    }

    public string[] GetColumnNames(string tableName) {
      using(var db = new SqlDatabaseConnection(this)) {
        // The reader's column names are copied into a queue and then into a new array, so the
        // caller gets its own array.
        var columns = new Queue<string>(db.Database.Schema.GetColumnNames(tableName));
        return columns.ToArray();
      }
    }

    public string[] GetTableNames() {
      using (var db = new SqlDatabaseConnection(this)) {
        var tables = new List<string>(db.Database.Schema.Helper.ListTables(db.Connection));
        // Table names are compared case-insensitively with "manifest". FindIndex returns only the
        // first match, so just one such table is removed from the list.
        var manifestIndex = tables.FindIndex(tableName => ("manifest").Equals(tableName.ToLowerInvariant()));
        if (manifestIndex != -1)
          tables.RemoveAt(manifestIndex);
        return tables.ToArray();
      }
    }

    public long GetUserVersion() {
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();

        var version = Sql.ExecuteScalar(con, null, "PRAGMA user_version", new SqlP[0]);

        return version == null ? 0 : (long)version;
      }
    }

    /// <summary>
    /// The insert goes through SqlDatabaseConnection; InsertRaw below binds the values without
    /// converting them.
    /// </summary>
    public void Insert(string tableName, string[] colNames, object[] values) {
      using (var db = new SqlDatabaseConnection(this)) {
        db.Insert(tableName, colNames, values);
      }
    }

    public void InsertRaw(string tableName, string[] colNames, object[] values) {
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();

        var columnList = new SqlColumnList(colNames, values);

        var sb = new StringBuilder();
        sb.AppendFormat("INSERT INTO {0} (", tableName);
        {
          var dm = new Separator(",");
          foreach (var name in colNames) {
            sb.AppendFormat("{0}{1}", dm, name);
          }
        }
        sb.Append(") VALUES (");
        {
          var dm = new Separator(",");
          foreach (var name in colNames) {
            sb.AppendFormat("{0}@{1}", dm, name);
          }
        }
        sb.Append(")");

        var sql = sb.ToString();

        var param = new SqlP[colNames.Length];
        for (var i = 0; i < colNames.Length; i++) {
          var name = colNames[i];
          // Each value is looked up by its column name in columnList, not by position in values.
          param[i] = new SqlP("@" + name, schr.GetColumnDataType(tableName, name), columnList[name]);
        }
        Sql.ExecuteNonQuery(con, null, sql, param);
      }
    }

    public bool Next(string tableName, string[] colNames, ref object[] values) {
      bool retval;
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();

        var indexColumnNames = schr.GetIndexColumnNames(tableName);
        var ixColumnNames = schr.GetSuperIndexColumnNames(tableName);

        string[] filterColumnNames, orderColumnNames;
        var columnList = new SqlColumnList(colNames, values);
        // SelectColumns splits the requested columns into order columns and filter columns; both
        // are added to the SELECT list below.
        schr.SelectColumns(tableName, columnList, out orderColumnNames, out filterColumnNames);

        // A table without index columns is rejected before any SQL is built.
        if (indexColumnNames.Length == 0)
          throw new ArgumentException();

        var varIndexColumnNames = schr.GetVariantIndexColumnNames(tableName);
        var sb = new StringBuilder();
        sb.Append("SELECT ");
        if (schr.Helper.Dialect == SqlDialect.Mssql)
          sb.Append("TOP 1 ");
        var dm = new Separator(",");
        foreach (var varIndexColumnName in varIndexColumnNames)
          sb.AppendFormat("{0}{1}", dm, varIndexColumnName);
        foreach (var orderColumnName in orderColumnNames)
          sb.AppendFormat("{0}{1}", dm, orderColumnName);
        foreach (var filterColumnName in filterColumnNames)
          sb.AppendFormat("{0}{1}", dm, filterColumnName);
        sb.AppendFormat(" FROM {0}", tableName);
        {
          var dw = new Separator(" WHERE ", " AND ");
          foreach (var ixColumnName in ixColumnNames) {
            sb.AppendFormat("{0}{1}=@{1}", dw, ixColumnName);
          }
          foreach (var name in varIndexColumnNames) {
            sb.AppendFormat("{0}{1}>@{1}", dw, name);
          }
          {
            var ob = new Separator(" ORDER BY ", ",");
            foreach (var name in varIndexColumnNames) {
              sb.AppendFormat("{0}{1} ASC", ob, name);
            }

            if (schr.Helper.Dialect == SqlDialect.Sqlite)
              sb.Append(" LIMIT 1");

            var sql = sb.ToString();

            // One parameter for each index column, named "@" + column and converted by
            // genColumSqlP. These cover both the equality and the greater-than conditions when the
            // super-index and variant columns together make up the index columns.
            var param = new SqlP[indexColumnNames.Length];
            for (var i = 0; i < param.Length; i++) {
              param[i] = genColumSqlP(tableName, indexColumnNames, columnList, i);
            }

            object value;

            // When exactly one variant or order column is selected, a scalar read is enough. Its
            // value is stored under the first variant index column. Otherwise ExecuteRow fills
            // columnList from the row.
            if (varIndexColumnNames.Length + orderColumnNames.Length == 1) {
              value = Sql.ExecuteScalar(con, null, sql, param);
              // ExecuteScalar returns null when no row matched, which is how "no next row" becomes
              // false.
              retval = value != null;
              if (retval)
                columnList[varIndexColumnNames[0]] = value;
            }
            else
              retval = Sql.ExecuteRow(con, null, sql, param, columnList);
          }
        }
      }
      return retval;
    }

    /// <summary>
    /// Like Next, but without the greater-than conditions, so it returns the row with the smallest
    /// variant index values within the group set by the super-index columns. Throws
    /// ArgumentException naming the table when it has no index columns.
    /// </summary>
    public bool NextFirst(string tableName, string[] colNames, ref object[] values) {
      bool retval;
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();

        var indexColumnNames = schr.GetIndexColumnNames(tableName);
        var ixColumnNames = schr.GetSuperIndexColumnNames(tableName);

        string[] filterColumnNames, orderColumnNames;
        var columnList = new SqlColumnList(colNames, values);
        schr.SelectColumns(tableName, columnList, out orderColumnNames, out filterColumnNames);

        if (indexColumnNames.Length == 0)
          throw new ArgumentException(string.Format("Tabulka {0} nemá primární klíč", tableName), "tableName");

        var varIndexColumnNames = schr.GetVariantIndexColumnNames(tableName);
        var sb = new StringBuilder();
        sb.Append("SELECT ");
        if (schr.Helper.Dialect == SqlDialect.Mssql)
          sb.Append("TOP 1 ");
        var dm = new Separator(",");
        foreach (var varIndexColumnName in varIndexColumnNames)
          sb.AppendFormat("{0}{1}", dm, varIndexColumnName);
        foreach (var orderColumnName in orderColumnNames)
          sb.AppendFormat("{0}{1}", dm, orderColumnName);
        foreach (var filterColumnName in filterColumnNames)
          sb.AppendFormat("{0}{1}", dm, filterColumnName);
        sb.AppendFormat(" FROM {0}", tableName);
        {
          var dw = new Separator(" WHERE ", " AND ");
          foreach (var ixColumnName in ixColumnNames) {
            sb.AppendFormat("{0}{1}=@{1}", dw, ixColumnName);
          }
          {
            var ob = new Separator(" ORDER BY ", ",");
            foreach (var name in varIndexColumnNames) {
              sb.AppendFormat("{0}{1} ASC", ob, name);
            }

            if (schr.Helper.Dialect == SqlDialect.Sqlite)
              sb.Append(" LIMIT 1");

            var sql = sb.ToString();

            // Only the super-index columns appear in this WHERE clause, so only they are bound as
            // parameters.
            var param = new SqlP[ixColumnNames.Length];
            for (var i = 0; i < param.Length; i++) {
              param[i] = genColumSqlP(tableName, ixColumnNames, columnList, i);
            }

            object value;

            if (varIndexColumnNames.Length + orderColumnNames.Length == 1) {
              value = Sql.ExecuteScalar(con, null, sql, param);
              retval = value != null;
              if (retval)
                columnList[varIndexColumnNames[0]] = value;
            }
            else
              retval = Sql.ExecuteRow(con, null, sql, param, columnList);
          }
        }
      }
      return retval;
    }

    /// <summary>
    /// Same as the five-argument overload with a null index, leaving the choice of ordering columns
    /// to PerformSchemaQuery.
    /// </summary>
    public object[,] NextV(string tableName, string[] colNames, object[] values, long count) {
      return this.NextV(tableName, colNames, values, count, null);
    }

    /// <summary>
    /// Reads up to count rows that follow the current key. The result is a matrix with one row per
    /// result and one column per entry of colNames. PerformSchemaQuery sorts colNames into parent,
    /// filter, variable (key) and data columns and gives extra ORDER BY columns. Parent and filter
    /// columns become equality conditions, and variable columns become greater-than conditions.
    /// </summary>
    public object[,] NextV(string tableName, string[] colNames, object[] values, long count, string[] index) {
      object[,] retval;
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();

        var columnList = new SqlColumnList(colNames, values);

        var query = schr.PerformSchemaQuery(tableName, colNames, index);

        // A query without variable columns has no key to step along, so it is rejected with
        // ArgumentException naming the table.
        if (query.VariableColumnLength == 0)
          throw new ArgumentException(string.Format("Tabulka {0} nemá primární klíč", tableName), "tableName");

        var columnIndexes = new List<int>();
        var sb = new StringBuilder();
        sb.Append("SELECT ");
        if (schr.Helper.Dialect == SqlDialect.Mssql)
          sb.Append("TOP(@limit) ");
        var dm = new Separator(",");
        foreach (var columnPair in query.VariableColumnNames) {
          sb.AppendFormat("{0}{1}", dm, columnPair.Value);
          // The key of each pair is the position in colNames. columnIndexes records, in SELECT
          // order, where each result column goes in the output matrix.
          columnIndexes.Add(columnPair.Key);
        }
        foreach (var columnPair in query.DataColumnNames) {
          sb.AppendFormat("{0}{1}", dm, columnPair.Value);
          columnIndexes.Add(columnPair.Key);
        }
        sb.AppendFormat(" FROM {0}", tableName);
        {
          var dw = new Separator(" WHERE ", " AND ");
          foreach (var columnPair in query.ParentColumnNames) {
            sb.AppendFormat("{0}{1}=@{1}", dw, columnPair.Value);
          }
          foreach (var columnPair in query.FilterColumnNames) {
            sb.AppendFormat("{0}{1}=@{1}", dw, columnPair.Value);
          }
          foreach (var columnPair in query.VariableColumnNames) {
            sb.AppendFormat("{0}{1}>@{1}", dw, columnPair.Value);
          }

          {
            var ob = new Separator(" ORDER BY ", ",");
            foreach (var columnPair in query.OrderColumnNameAndDirections) {
              // Order columns given by PerformSchemaQuery come first with their own directions.
              // The variable columns follow in ascending order, so rows with equal order values
              // come out in key order.
              sb.AppendFormat("{0}{1} {2}", ob, columnPair.Key, columnPair.Value);
            }
            foreach (var columnPair in query.VariableColumnNames) {
              sb.AppendFormat("{0}{1} ASC", ob, columnPair.Value);
            }

            if (schr.Helper.Dialect == SqlDialect.Sqlite)
              sb.Append(" LIMIT @limit");

            var sql = sb.ToString();

            // One slot per parent, variable and filter parameter, plus one for @limit. For
            // example, 1 parent, 0 filter and 2 variable columns give 4 slots, with @limit last.
            var param = new SqlP[query.ParentColumnLength + query.VariableColumnLength + query.FilterColumnLength + 1];
            var paramIndex = 0;
            // generateParams reads values by position in colNames and converts each to its column
            // type. Its order only fixes slot positions, because the SQL refers to parameters by
            // name.
            foreach (var sqlParam in generateParams(query.ParentColumns, colNames, values, tableName)) {
              param[paramIndex++] = sqlParam;
            }
            foreach (var sqlParam in generateParams(query.FilterColumns, colNames, values, tableName)) {
              param[paramIndex++] = sqlParam;
            }
            foreach (var sqlParam in generateParams(query.VariableColumns, colNames, values, tableName)) {
              param[paramIndex++] = sqlParam;
            }
            param[param.Length - 1] = new SqlP("@limit", DbType.Int64, count);

            #region Reading
            // Rows are buffered first because the 2-D array needs its row count when it is
            // created.
            var rows = new Queue<object[]>();
            foreach (var value in Sql.ExecuteTable(con, null, sql, param)) {
              rows.Enqueue(value);
            }

            retval = new object[rows.Count, colNames.Length];
            {
              var vi = 0;
              foreach (var valueArray in rows) {
                // Parent and filter columns were bound with "=", so every returned row shares the
                // caller's values; they are copied from the input instead of being selected.
                foreach (int columnIndex in query.ParentColumns) {
                  retval[vi, columnIndex] = values[columnIndex];
                }
                foreach (int columnIndex in query.FilterColumns) {
                  retval[vi, columnIndex] = values[columnIndex];
                }
                for (var c = 0; c < columnIndexes.Count; c++)
                  retval[vi, columnIndexes[c]] = valueArray[c];
                vi++;
              }
            }
            #endregion
          }
        }        
      }
      return retval;
    }

    public object[,] NextVFirst(string tableName, string[] colNames, object[] values, long count) {
      return this.NextVFirst(tableName, colNames, values, count, null);
    }

    /// <summary>
    /// Unlike PrevVFirst, which builds its query here, the forward version from the start is
    /// handled entirely by SqlDatabaseConnection.
    /// </summary>
    public object[,] NextVFirst(string tableName, string[] colNames, object[] values, long count, string[] index) {
      object[,] retval;
      using(var db = new SqlDatabaseConnection(this)) {
        retval = db.NextVFirst(tableName, colNames, values, count, index);
      }
      return retval;
    }

    /// <summary>
    /// Mirror of Next. Variant index columns must be less than their current values and are sorted
    /// descending, so the single row returned is the nearest one before the current key. Order
    /// columns are selected but, unlike Next, filter columns are not.
    /// </summary>
    public bool Prev(string tableName, string[] colNames, ref object[] values) {
      bool retval;
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();

        var indexColumnNames = schr.GetIndexColumnNames(tableName);
        var ixColumnNames = schr.GetSuperIndexColumnNames(tableName);

        string[] filterColumnNames, orderColumnNames;
        var columnList = new SqlColumnList(colNames, values);
        schr.SelectColumns(tableName, columnList, out orderColumnNames, out filterColumnNames);

        if (indexColumnNames.Length == 0)
          throw new ArgumentException();

        var varIndexColumnNames = schr.GetVariantIndexColumnNames(tableName);
        var sb = new StringBuilder();
        sb.Append("SELECT ");
        if (schr.Helper.Dialect == SqlDialect.Mssql)
          sb.Append("TOP 1 ");
        var dm = new Separator(",");
        foreach (var varIndexColumnName in varIndexColumnNames)
          sb.AppendFormat("{0}{1}", dm, varIndexColumnName);
        foreach (var orderColumnName in orderColumnNames)
          sb.AppendFormat("{0}{1}", dm, orderColumnName);
        sb.AppendFormat(" FROM {0}", tableName);
        {
          var dw = new Separator(" WHERE ", " AND ");
          foreach (var ixColumnName in ixColumnNames) {
            sb.AppendFormat("{0}{1}=@{1}", dw, ixColumnName);
          }
          foreach (var varIndexColumnName in varIndexColumnNames) {
            // With variant [b] and super index [a], SQLite gets "SELECT b FROM T WHERE a=@a AND
            // b<@b ORDER BY b DESC LIMIT 1".
            sb.AppendFormat("{0}{1}<@{1}", dw, varIndexColumnName);
          }
          {
            var ob = new Separator(" ORDER BY ", ",");
            foreach (var varIndexColumnName in varIndexColumnNames) {
              sb.AppendFormat("{0}{1} DESC", ob, varIndexColumnName);
            }

            if (schr.Helper.Dialect == SqlDialect.Sqlite)
              sb.Append(" LIMIT 1");

            var sql = sb.ToString();
            var param = new SqlP[indexColumnNames.Length];
            for (var i = 0; i < param.Length; i++) {
              param[i] = genColumSqlP(tableName, indexColumnNames, columnList, i);
            }
            object value;

            // Same choice between scalar and row as in Next; a null scalar means no earlier row
            // exists.
            if (varIndexColumnNames.Length + orderColumnNames.Length == 1) {
              value = Sql.ExecuteScalar(con, null, sql, param);
              retval = value != null;
              if (retval)
                columnList[varIndexColumnNames[0]] = value;
            }
            else
              retval = Sql.ExecuteRow(con, null, sql, param, columnList);
          }
        }
      }
      return retval;
    }

    /// <summary>
    /// Returns the row with the largest variant index values in the super-index group: equality on
    /// super-index columns only, descending order, one row.
    /// </summary>
    public bool PrevFirst(string tableName, string[] colNames, ref object[] values) {
      bool retval;
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();

        var indexColumnNames = schr.GetIndexColumnNames(tableName);
        var ixColumnNames = schr.GetSuperIndexColumnNames(tableName);

        string[] filterColumnNames, orderColumnNames;
        var columnList = new SqlColumnList(colNames, values);
        schr.SelectColumns(tableName, columnList, out orderColumnNames, out filterColumnNames);

        if (indexColumnNames.Length == 0)
          throw new ArgumentException();

        var varIndexColumnNames = schr.GetVariantIndexColumnNames(tableName);
        var sb = new StringBuilder();
        sb.Append("SELECT ");
        if (schr.Helper.Dialect == SqlDialect.Mssql)
          sb.Append("TOP 1 ");
        var dm = new Separator(",");
        foreach (var varIndexColumnName in varIndexColumnNames)
          sb.AppendFormat("{0}{1}", dm, varIndexColumnName);
        foreach (var orderColumnName in orderColumnNames)
          sb.AppendFormat("{0}{1}", dm, orderColumnName);
        sb.AppendFormat(" FROM {0}", tableName);
        {
          var dw = new Separator(" WHERE ", " AND ");
          foreach (var ixColumnName in ixColumnNames) {
            sb.AppendFormat("{0}{1}=@{1}", dw, ixColumnName);
          }
          {
            var ob = new Separator(" ORDER BY ", ",");
            foreach (var name in varIndexColumnNames) {
              sb.AppendFormat("{0}{1} DESC", ob, name);
            }
            
            if (schr.Helper.Dialect == SqlDialect.Sqlite)
              sb.Append(" LIMIT 1");

            var sql = sb.ToString();

            // Only super-index columns are in the WHERE clause, so only they are bound.
            var param = new SqlP[ixColumnNames.Length];
            for (var i = 0; i < param.Length; i++) {
              param[i] = genColumSqlP(tableName, ixColumnNames, columnList, i);
            }
            
            object value;

            if (varIndexColumnNames.Length + orderColumnNames.Length == 1) {
              value = Sql.ExecuteScalar(con, null, sql, param);
              retval = value != null;
              if (retval)
                columnList[varIndexColumnNames[0]] = value;
            }
            else
              retval = Sql.ExecuteRow(con, null, sql, param, columnList);
          }
        }
      }
      return retval;
    }

    public object[,] PrevV(string tableName, string[] colNames, object[] values, long count) {
      return this.PrevV(tableName, colNames, values, count, null);
    }

    /// <summary>
    /// Backward version of NextV. Variable columns use "&lt;" and descending order, so up to count
    /// earlier rows are returned nearest first. Order columns from PerformSchemaQuery still use
    /// their own directions and come before the variable columns.
    /// </summary>
    public object[,] PrevV(string tableName, string[] colNames, object[] values, long count, string[] index) {
      object[,] retval;
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();

        var columnList = new SqlColumnList(colNames, values);
        var query = schr.PerformSchemaQuery(tableName, colNames, index);

        if (query.VariableColumnLength == 0)
          throw new ArgumentException(string.Format("Tabulka {0} nemá primární klíč", tableName), "tableName");

        var columnIndexes = new List<int>();
        var sb = new StringBuilder();
        sb.Append("SELECT ");
        if (schr.Helper.Dialect == SqlDialect.Mssql)
          sb.Append("TOP(@limit) ");
        var dm = new Separator(",");
        foreach (var columnPair in query.VariableColumnNames) {
          sb.AppendFormat("{0}{1}", dm, columnPair.Value);
          columnIndexes.Add(columnPair.Key);
        }
        foreach (var columnPair in query.DataColumnNames) {
          sb.AppendFormat("{0}{1}", dm, columnPair.Value);
          columnIndexes.Add(columnPair.Key);
        }
        sb.AppendFormat(" FROM {0}", tableName);
        {
          var dw = new Separator(" WHERE ", " AND ");
          foreach (var columnPair in query.ParentColumnNames) {
            sb.AppendFormat("{0}{1}=@{1}", dw, columnPair.Value);
          }
          foreach (var columnPair in query.FilterColumnNames) {
            sb.AppendFormat("{0}{1}=@{1}", dw, columnPair.Value);
          }
          foreach (var columnPair in query.VariableColumnNames) {
            sb.AppendFormat("{0}{1}<@{1}", dw, columnPair.Value);
          }
          {
            var ob = new Separator(" ORDER BY ", ",");
            foreach (var columnPair in query.OrderColumnNameAndDirections) {
              sb.AppendFormat("{0}{1} {2}", ob, columnPair.Key, columnPair.Value);
            }
            foreach (var columnPair in query.VariableColumnNames) {
              sb.AppendFormat("{0}{1} DESC", ob, columnPair.Value);
            }

            if (schr.Helper.Dialect == SqlDialect.Sqlite)
              sb.Append(" LIMIT @limit");

            var sql = sb.ToString();
            // Same slot layout as NextV: parent, filter, then variable parameters, with @limit in
            // the last slot.
            var param = new SqlP[query.ParentColumnLength + query.VariableColumnLength + query.FilterColumnLength + 1];
            var paramIndex = 0;
            foreach (var sqlParam in generateParams(query.ParentColumns, colNames, values, tableName)) {
              param[paramIndex++] = sqlParam;
            }
            foreach (var sqlParam in generateParams(query.FilterColumns, colNames, values, tableName)) {
              param[paramIndex++] = sqlParam;
            }
            foreach (var sqlParam in generateParams(query.VariableColumns, colNames, values, tableName)) {
              param[paramIndex++] = sqlParam;
            }
            param[param.Length - 1] = new SqlP("@limit", DbType.Int64, count);

            #region reading
            var rows = new Queue<object[]>();
            foreach (var value in Sql.ExecuteTable(con, null, sql, param)) {
              rows.Enqueue(value);
            }

            // Output rows keep the SQL order, so row 0 is the row closest before the current key.
            retval = new object[rows.Count, colNames.Length];
            {
              var vi = 0;
              foreach (var valueArray in rows) {
                foreach (int columnIndex in query.ParentColumns) {
                  retval[vi, columnIndex] = values[columnIndex];
                }
                foreach (int columnIndex in query.FilterColumns) {
                  retval[vi, columnIndex] = values[columnIndex];
                }
                for (var c = 0; c < columnIndexes.Count; c++)
                  retval[vi, columnIndexes[c]] = valueArray[c];
                vi++;
              }
            }
            #endregion
          }
        }
      }
      return retval;
    }

    public object[,] PrevVFirst(string tableName, string[] colNames, object[] values, long count) {
      return this.PrevVFirst(tableName, colNames, values, count, null);
    }


    /// <summary>
    /// Reads up to count rows from the end of the group: parent and filter equality only, no "&lt;"
    /// conditions, and variable columns sorted descending. The variable values in the input are not
    /// used in the query.
    /// </summary>
    public object[,] PrevVFirst(string tableName, string[] colNames, object[] values, long count, string[] index) {
      object[,] retval;
      using (var con = schr.CreateConnection()) {
        using (new DbConnectionLogger(con))
          con.Open();

        var columnList = new SqlColumnList(colNames, values);
        var query = schr.PerformSchemaQuery(tableName, colNames, index);

        if (query.VariableColumnLength == 0)
          throw new ArgumentException(string.Format("Tabulka {0} nemá primární klíč", tableName), "tableName");

        var columnIndexes = new List<int>();
        var sb = new StringBuilder();
        sb.Append("SELECT ");
        if (schr.Helper.Dialect == SqlDialect.Mssql)
          sb.Append("TOP(@limit) ");
        var dm = new Separator(",");
        foreach (var columnPair in query.VariableColumnNames) {
          sb.AppendFormat("{0}{1}", dm, columnPair.Value);
          columnIndexes.Add(columnPair.Key);
        }
        foreach (var columnPair in query.DataColumnNames) {
          sb.AppendFormat("{0}{1}", dm, columnPair.Value);
          columnIndexes.Add(columnPair.Key);
        }
        sb.AppendFormat(" FROM {0}", tableName);
        {
          var dw = new Separator(" WHERE ", " AND ");
          foreach (var columnPair in query.ParentColumnNames) {
            sb.AppendFormat("{0}{1}=@{1}", dw, columnPair.Value);
          }
          foreach (var columnPair in query.FilterColumnNames) {
            sb.AppendFormat("{0}{1}=@{1}", dw, columnPair.Value);
          }
          {
            var ob = new Separator(" ORDER BY ", ",");
            foreach (var columnPair in query.OrderColumnNameAndDirections) {
              sb.AppendFormat("{0}{1} {2}", ob, columnPair.Key, columnPair.Value);
            }
            foreach (var columnPair in query.VariableColumnNames) {
              sb.AppendFormat("{0}{1} DESC", ob, columnPair.Value);
            }
            if (schr.Helper.Dialect == SqlDialect.Sqlite)
              sb.Append(" LIMIT @limit");

            var sql = sb.ToString();
            // No variable parameters are needed here, so the array holds parent and filter
            // parameters plus @limit. For example, 1 parent and 1 filter give 3 slots.
            var param = new SqlP[query.ParentColumnLength + 1 + query.FilterColumnLength];
            var paramIndex = 0;
            foreach (var sqlParam in generateParams(query.ParentColumns, colNames, values, tableName)) {
              param[paramIndex++] = sqlParam;
            }
            foreach (var sqlParam in generateParams(query.FilterColumns, colNames, values, tableName)) {
              param[paramIndex++] = sqlParam;
            }
            // @limit goes in the last slot, after the parent and filter parameters.
            param[paramIndex++] = new SqlP("@limit", DbType.Int64, count);
            #region Reading
            var rows = new Queue<object[]>();
            foreach (var value in Sql.ExecuteTable(con, null, sql, param)) {
              rows.Enqueue(value);
            }

            retval = new object[rows.Count, colNames.Length];
            {
              var vi = 0;
              foreach (var valueArray in rows) {
                foreach (int columnIndex in query.ParentColumns) {
                  retval[vi, columnIndex] = values[columnIndex];
                }
                foreach (int columnIndex in query.FilterColumns) {
                  retval[vi, columnIndex] = values[columnIndex];
                }
                for (var c = 0; c < columnIndexes.Count; c++)
                  retval[vi, columnIndexes[c]] = valueArray[c];
                vi++;
              }
            }
            #endregion
          }
        }
      }
      return retval;
    }

    /// <summary>
    /// The database argument is not passed on; the SQL runs on a SqlDatabaseConnection over this
    /// instance, with parameter names and values given as parallel arrays.
    /// </summary>
    public object[,] Query(string database, string sql, string[] sqlParams, object[] paramValues) {
      object[,] retval;
      using (var db = new SqlDatabaseConnection(this)) {
        retval = db.Query(sql, sqlParams, paramValues);
      }
      return retval;
    }

    /// <summary>
    /// Set, Delete, DeleteAll, EnforceConstraints and Update each open a temporary
    /// SqlDatabaseConnection for a single call and dispose it straight after.
    /// </summary>
    public void Set(string tableName, string[] colNames, object[] values) {
      using (var db = new SqlDatabaseConnection(this)) {
        db.Set(tableName, colNames, values);
      }
    }

    public void Delete(string tableName, string[] columnNames, object[] columnValues) {
      using (var db = new SqlDatabaseConnection(this)) {
        db.Delete(tableName, columnNames, columnValues);
      }
    }

    public void DeleteAll(string tableName, string[] columnNames, object[] columnValues) {
      using (var db = new SqlDatabaseConnection(this)) {
        db.DeleteAll(tableName, columnNames, columnValues);
      }
    }

    public void EnforceConstraints(string tableName) {
      using (var db = new SqlDatabaseConnection(this)) {
        db.EnforceConstraints(tableName);
      }
    }

    public void Update(string tableName, string[] colNames, object[] values) {
      using (var db = new SqlDatabaseConnection(this)) {
        db.Update(tableName, colNames, values);
      }
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Only the schema reader is disposed; connections are already closed by each method's using
    /// block. For ".pg" the reader may have come from the shared cache.
    /// </summary>
    public void Dispose() {
      schr.Dispose();
    }

    #endregion

    /// <summary>
    /// Builds the parameter for the i-th name in indexColumnNames. The value is looked up by name
    /// in columnList and converted to the column's type. Null is bound as null without conversion.
    /// A failed conversion is rethrown as ArgumentException naming the value and target type, with
    /// the original exception kept as the inner exception.
    /// </summary>
    SqlP genColumSqlP(string tableName, string[] indexColumnNames, SqlColumnList columnList, int i) {
      var indexColumnName = indexColumnNames[i];
      var columnDataType = schr.GetColumnDataType(tableName, indexColumnName);
      var inputValue = columnList[indexColumnName];
      var columnType = schr.GetColumnType(tableName, indexColumnName);
      object paramValue;
      if (inputValue != null) {
        try {
          paramValue = SchemaReader.ChangeType(inputValue, columnType);
        }
        catch (Exception ex) {
          throw new ArgumentException(string.Format("Hodnotu {0} nebylo mozne prevest na typ {1}", inputValue, columnType.Name), "inputValue", ex);
        }
      }
      else
        paramValue = null;
      return new SqlP("@" + indexColumnName, columnDataType, paramValue);
    }

    /// <summary>
    /// Lazy iterator: the lookups and conversions run only while the caller enumerates, so a
    /// conversion ArgumentException appears inside the caller's foreach, not at the call.
    /// columnIndexes are positions in colNames and values, which must be parallel arrays.
    /// </summary>
    IEnumerable<SqlP> generateParams(IEnumerable<int/*!*/>/*!*/ columnIndexes, string[] colNames, object[] values, string tableName) {
      foreach (var columnIndex in columnIndexes) {
        var indexColumnName = colNames[columnIndex];
        var inputValue = values[columnIndex];
        var columnDataType = schr.GetColumnDataType(tableName, indexColumnName);
        var columnType = schr.GetColumnType(tableName, indexColumnName);
        object paramValue;
        if (inputValue != null) {
          try {
            paramValue = SchemaReader.ChangeType(inputValue, columnType);
          }
          catch (Exception ex) {
            throw new ArgumentException(string.Format("Hodnotu {0} nebylo mozne prevest na typ {1}", inputValue, columnType.Name), "inputValue", ex);
          }
        }
        else
          paramValue = null;
        yield return new SqlP("@" + indexColumnName, columnDataType, paramValue);
      }
    }

    /// <summary>
    /// Inserts just the index columns of a row into parentTableName, using the given transaction.
    /// INSERT OR IGNORE (SQLite syntax) leaves an existing row with the same key untouched. A table
    /// without index columns is skipped with no SQL run.
    /// </summary>
    void setIndex(string parentTableName, SqlColumnList columnList, IDbTransaction setTrans, IDbConnection con) {
      var indexColumnNames = schr.GetIndexColumnNames(parentTableName);
      if (indexColumnNames.Length > 0) {
        var sb = new StringBuilder();
        sb.AppendFormat("INSERT OR IGNORE INTO {0} (", parentTableName);
        {
          var dm = new Separator(", ");
          foreach (var ixColumnName in indexColumnNames) {
            sb.AppendFormat("{0}{1}", dm, ixColumnName);
          }
        }
        sb.Append(") VALUES (");
        {
          var dm = new Separator(", ");
          foreach (var ixColumnName in indexColumnNames) {
            sb.AppendFormat("{0}@{1}", dm, ixColumnName);
          }
        }
        sb.Append(")");
        
        var sql = sb.ToString();

        // Parameters come from genColumSqlP, so each key value is converted to its column type and
        // named "@" + column, matching the VALUES placeholders above.
        var param = new SqlP[indexColumnNames.Length];
        for (var i = 0; i < param.Length; i++) {
          param[i] = genColumSqlP(parentTableName, indexColumnNames, columnList, i);
        }

        Sql.ExecuteNonQuery(con, setTrans, sql, param);
      }
    }

  }
}
