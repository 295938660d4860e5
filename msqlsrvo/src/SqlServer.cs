/*
 * Keeps a table of open SQL databases keyed by moniker, each paired with a mount count, and
 * forwards table-level calls such as insert, query, cursor moves and schema changes to the
 * SqlDatabase found for that moniker. A caller mounts a moniker before using it, unless the server
 * was built with autoMount, in which case the first lookup mounts it. Each Mount raises the count
 * and each Unmount lowers it, and the database is disposed and forgotten when the count reaches
 * zero. Mount, Unmount, Shutdown and the internal lookup all take a lock on the shared dictionary.
 * Two trace switches log the calls: one records entry and exit with argument values cut to 20
 * characters, and the other records full values and result cells.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;

using valvivex.lib;

namespace MSQL {
  /// <summary>
  /// Dispose only calls Shutdown, so disposing the server closes every open database whatever its
  /// mount count.
  /// </summary>
  public class SqlServer : ISqlServer {
    /// <summary>
    /// The default value is "0", so this switch is off unless the diagnostics configuration turns
    /// on "sqlserver". It guards the entry and exit trace lines of the public methods, where array
    /// values are cut to 20 characters each.
    /// </summary>
    private static BooleanSwitch ssIntf = new BooleanSwitch("sqlserver", "Protokoluje rozhranni " + typeof(SqlServer).ToString(), "0");
    /// <summary>
    /// A separate switch, "sqlserverData", for full, untruncated values and result cells. It can be
    /// on while ssIntf is off, and then only the raw data lines appear, with no call headers around
    /// them.
    /// </summary>
    private static BooleanSwitch ssIntfData = new BooleanSwitch("sqlserverData", "Protokoluje data rozhranni " + typeof(SqlServer).ToString(), "0");


    /// <summary>
    /// Pairs one open SqlDatabase with the number of outstanding Mount calls for its moniker. The
    /// count starts at 0, and Mount raises it to 1 right after it creates the entry.
    /// </summary>
    private class databaseInfo {
      public readonly SqlDatabase Database;
      public int MountCount;

      public databaseInfo(SqlDatabase database) {
        this.Database = database;
      }
    }

    /// <summary>
    /// Directory prefix that ends in one separator, or null. It is passed to every SqlDatabase, and
    /// Unmount prefixes it to the moniker when it deletes a dropped file.
    /// </summary>
    private string baseDir;
    /// <summary>
    /// When true, getDatabase mounts an unknown moniker on first use instead of returning null.
    /// </summary>
    private bool autoMount;
    /// <summary>
    /// Open databases keyed by moniker, using the default ordinal, case-sensitive string comparer,
    /// so "A.db3" and "a.db3" become separate entries. The dictionary itself is the lock object for
    /// Mount, Unmount, Shutdown and getDatabase.
    /// </summary>
    private Dictionary<string, databaseInfo> dbs = new Dictionary<string, databaseInfo>();
    /// <summary>
    /// Handed unchanged to every SqlDatabase this server creates. It may be null when resolution
    /// from the container failed.
    /// </summary>
    private IValvivexServerConfig valvivexServerConfig;

    /// <summary>
    /// The form ValvivexContainer creates by reflection, which passes the base directory alone.
    /// </summary>
    public SqlServer(string baseDir)
      : this(baseDir, false, null) { }

    /// <summary>
    /// Leaves autoMount off, so a moniker must be mounted explicitly before the table methods will
    /// find it.
    /// </summary>
    public SqlServer(string baseDir, IValvivexServerConfig valvivexServerConfig = null)
      : this(baseDir, false, valvivexServerConfig) { }

    /// <summary>
    /// A non-null baseDir must be an absolute path or a file URI, because it is parsed by the Uri
    /// constructor, and that constructor rejects relative strings with a UriFormatException.
    /// </summary>
    public SqlServer(string baseDir, bool autoMount, IValvivexServerConfig valvivexServerConfig = null) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+SqlServer|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), baseDir, autoMount));

      // baseDir is lower-cased, turned into a local path through Uri, and given exactly one
      // trailing directory separator (a backslash on Windows). Moniker paths are built by plain
      // string concatenation, so for example "C:\Data\\" becomes "c:\data\". A null baseDir is
      // kept as null.
      if (baseDir != null) {
        string lower = baseDir.ToLower(CultureInfo.InvariantCulture);
        string local = new Uri(lower).LocalPath;
        this.baseDir = local.TrimEnd(new char[] { '\\', Path.DirectorySeparatorChar }) + Path.DirectorySeparatorChar;
      } else {
        this.baseDir = null;
      }

      this.autoMount = autoMount;

      ValvivexContainer container;
      // When no config is passed, one is resolved from a new ValvivexContainer. A resolution failure is
      // only traced, leaving the config null, so the constructor still succeeds and the null
      // config is passed on to every SqlDatabase.
      if (valvivexServerConfig == null) {
        container = new ValvivexContainer();
        try {
          this.valvivexServerConfig = container.Resolve<IValvivexServerConfig>();
        } catch (Exception ex) {
          System.Diagnostics.Trace.WriteLine(ex.ToString());
        }
      } else {
        this.valvivexServerConfig = valvivexServerConfig;
      }

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-SqlServer", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    #region ISqlServer Members

    /// <summary>
    /// Like most table methods below, this looks the moniker up (mounting it first when autoMount
    /// is on). It throws ArgumentException naming the moniker if no database is found, and only
    /// then delegates to the database.
    /// </summary>
    public void AlterTable(string moniker, string tableName, string description) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+AlterTable|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, description));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      database.AlterTable(tableName, description);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-AlterTable", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Creates a database by mounting with createNew set and unmounting at once. If the moniker is
    /// already mounted, Mount reuses the open database and ignores createNew and parameters, so the
    /// Unmount only lowers the count back to what it was.
    /// </summary>
    public void CreateDatabase(string moniker, string parameters) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+CreateDatabase|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, parameters));


      // The extension is compared in invariant lower case, so "x.DB3" is accepted and "x.sqlite"
      // throws. A moniker with no dot gives an empty extension, which also falls to the throwing
      // default branch.
      string ext = Path.GetExtension(moniker).ToLower(CultureInfo.InvariantCulture);
      switch (ext) {
        case ".db3":
          this.Mount(moniker, true, parameters);
          this.Unmount(moniker);
          break;
        default:
          throw new ArgumentException(string.Format("Nepodporovaný typ databáze ({0}).", moniker), "moniker");
      }


      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-CreateDatabase", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    public void CreateTable(string moniker, string tableName, string description) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+CreateTable|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, description));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      database.CreateTable(tableName, description);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-CreateTable", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// The trace arguments are built before WriteLineIf checks the switch, so colNames and values
    /// must be non-null even with tracing off. Each value is logged cut to 20 characters: a
    /// 25-character string shows its first 20, and a null becomes an empty field between carets.
    /// </summary>
    public void Delete(string moniker, string tableName, string[] colNames, object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Delete|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      database.Delete(tableName, colNames, values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Delete", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Same lookup, argument rules and tracing as Delete, but forwards to the database's DeleteAll.
    /// </summary>
    public void DeleteAll(string moniker, string tableName, string[] colNames, object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+DeleteAll|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      database.DeleteAll(tableName, colNames, values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-DeleteAll", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Exists only to run Shutdown between its own trace lines.
    /// </summary>
    public void Dispose() {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Dispose", ssIntf.DisplayName, DateTime.Now.ToString("o")));

      this.Shutdown();

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Dispose", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Mounts the .db3 moniker with createNew set, then unmounts with drop set. Mounting first
    /// makes sure an entry exists for Unmount to find. The file is deleted only if that Unmount
    /// brings the count to zero. If other callers still hold mounts, only the count drops and the
    /// file stays.
    /// </summary>
    public void DropDatabase(string moniker) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+DropDatabase|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker));

      string ext = Path.GetExtension(moniker).ToLower(CultureInfo.InvariantCulture);
      switch (ext) {
        case ".db3":
          this.Mount(moniker, true, null);
          this.Unmount(moniker, true);
          break;
        default:
          throw new ArgumentException(string.Format("Nepodporovaný typ databáze ({0}).", moniker), "moniker");
      }

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-DropDatabase", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Rejects an unknown moniker with ArgumentException, then forwards the drop to the database.
    /// </summary>
    public void DropTable(string moniker, string tableName) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+DropTable|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      database.DropTable(tableName);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-DropTable", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Same lookup and rejection as the other table methods; the constraint work itself is done by
    /// the database.
    /// </summary>
    public void EnforceConstraints(string moniker, string tableName) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+EnforceConstraints|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      database.EnforceConstraints(tableName);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-EnforceConstraints", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Returns the database's Exist answer for the given columns and values, and traces that bool
    /// on exit. colNames and values must be non-null for the trace arguments to be built.
    /// </summary>
    public bool Exist(string moniker, string tableName, string[] colNames, object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Exist|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      bool result = database.Exist(tableName, colNames, values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Exist|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));

      return result;
    }

    /// <summary>
    /// Same shape as Exist, but forwards to the database's ExistAny and traces its result.
    /// </summary>
    public bool ExistAny(string moniker, string tableName, string[] colNames, object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+ExistAny|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      bool result = database.ExistAny(tableName, colNames, values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-ExistAny|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));

      return result;
    }

    /// <summary>
    /// values is passed by ref, so the database may hand back a different array. The data trace
    /// before the call logs the values sent in, and the one after it logs what came back.
    /// </summary>
    public bool Get(string moniker, string tableName, string[] colNames, ref object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Get|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      bool result = database.Get(tableName, colNames, ref values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      return result;
    }

    /// <summary>
    /// Traces the returned names joined with commas, together with the moniker and table name.
    /// </summary>
    public string[] GetColumnNames(string moniker, string tableName) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+GetColumnNames|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName));

      var database = getDatabase(moniker);
      string[] result = database.GetColumnNames(tableName);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-GetColumnNames|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join(",", result)));

      return result;
    }

    /// <summary>
    /// Unlike the other lookups, this does not throw on an unknown moniker; it returns null. It
    /// writes no trace lines either.
    /// </summary>
    public ISchemaReader GetSchemaReader(string moniker) {
      ISchemaReader result = null;
      var sqlDB = getDatabase(moniker) as SqlDatabase;
      if (sqlDB != null) {
        result = sqlDB.Schema;
      }
      return result;
    }

    /// <summary>
    /// Looks the database up and traces the returned table names joined with commas.
    /// </summary>
    public string[] GetTableNames(string moniker) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+GetTableNames|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker));

      var database = getDatabase(moniker);
      string[] result = database.GetTableNames();

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-GetTableNames|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, string.Join(",", result)));

      return result;
    }

    /// <summary>
    /// Rejects an unknown moniker, then returns the 64-bit version number reported by the database
    /// and traces it.
    /// </summary>
    public Int64 GetUserVersion(string moniker) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+GetUserVersion|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      Int64 result = database.GetUserVersion();

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-GetUserVersion|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));

      return result;
    }

    /// <summary>
    /// The entry trace lists only column names. The values go to the data switch in full, so values
    /// must still be non-null.
    /// </summary>
    public void Insert(string moniker, string tableName, string[] colNames, object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Insert|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames)));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      database.Insert(tableName, colNames, values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Insert", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Traces only moniker, table and column names, with no values on either switch.
    /// </summary>
    public void InsertRaw(string moniker, string tableName, string[] colNames, object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+InsertRaw|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames)));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      database.InsertRaw(tableName, colNames, values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-InsertRaw", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Opens with createNew false and no parameters. getDatabase also uses this form for
    /// auto-mounting.
    /// </summary>
    public void Mount(string moniker) {
      Mount(moniker, false, null);
    }

    public void Mount(string moniker, bool createNew, string parameters) {
      SqlDatabase database;
      Mount(moniker, createNew, parameters, out database);
    }

    /// <summary>
    /// result hands back the shared SqlDatabase held for the moniker, the same object for every
    /// mount of that moniker.
    /// </summary>
    public void Mount(string moniker, bool createNew, string parameters, out SqlDatabase result) {
      Mount(moniker, createNew, parameters, out result, null);
    }

    /// <summary>
    /// Under the lock, a moniker seen for the first time gets a new SqlDatabase built from baseDir,
    /// the config, createNew, parameters and the cache. Later calls reuse that entry and ignore
    /// those arguments. If the SqlDatabase constructor throws, nothing is added and no count
    /// changes.
    /// </summary>
    public void Mount(string moniker, bool createNew, string parameters, out SqlDatabase result, ISchemaReaderCache schemaReaderCache) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Mount|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, createNew, parameters));

      lock (dbs) {
        databaseInfo info;
        if (!dbs.TryGetValue(moniker, out info)) {
          SqlDatabase database = new SqlDatabase(baseDir, moniker, createNew, parameters, valvivexServerConfig, schemaReaderCache);
          info = new databaseInfo(database);
          dbs.Add(moniker, info);
        }

        // Raised after any insert, so a new entry starts at 1. Three Mounts of one moniker need
        // three Unmounts before the database closes.
        info.MountCount += 1;

        result = info.Database;
      }

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Mount", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// values goes in and may come back replaced by ref, and both sides are written to the data
    /// trace. Returns the bool the database gives for the step.
    /// </summary>
    public bool Next(string moniker, string tableName, string[] colNames, ref object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Next|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      bool result = database.Next(tableName, colNames, ref values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Next|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      return result;
    }

    /// <summary>
    /// Same lookup, ref handling and tracing as Next, forwarding to the database's NextFirst.
    /// </summary>
    public bool NextFirst(string moniker, string tableName, string[] colNames, ref object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+NextFirst|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      bool result = database.NextFirst(tableName, colNames, ref values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-NextFirst|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      return result;
    }

    /// <summary>
    /// Passes a null index, which the long form traces as an empty field.
    /// </summary>
    public object[,] NextV(string moniker, string tableName, string[] colNames, object[] values, long count) {
      return this.NextV(moniker, tableName, colNames, values, count, null);
    }

    /// <summary>
    /// Returns a two-dimensional array. The exit trace logs GetLength(0), the number of rows, so a
    /// 5 by 3 result logs 5. With the data switch on, every cell is written as "value;" in
    /// row-major order with no line break between rows.
    /// </summary>
    public object[,] NextV(string moniker, string tableName, string[] colNames, object[] values, long count, string[] index) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+NextV|{2}|{3}|{4}|{5}|{6}|{7}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), count, string.Join("^", index ?? new string[] { }), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      object[,] result = database.NextV(tableName, colNames, values, count, index);
      foreach (var v in result) {
        Trace.WriteIf(ssIntfData.Enabled, string.Format("{0};", v));
      }
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-NextV|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result.GetLength(0)));

      return result;
    }

    /// <summary>
    /// Passes an empty index array rather than null, where the short forms of NextV, PrevV and
    /// PrevVFirst pass null.
    /// </summary>
    public object[,] NextVFirst(string moniker, string tableName, string[] colNames, object[] values, long count) {
      return this.NextVFirst(moniker, tableName, colNames, values, count, new string[0]);
    }

    /// <summary>
    /// Same lookup and rejection as NextV, forwarding the index to the database's NextVFirst. The
    /// row count is taken from the first dimension of the result.
    /// </summary>
    public object[,] NextVFirst(string moniker, string tableName, string[] colNames, object[] values, long count, string[] index) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+NextVFirst|{2}|{3}|{4}|{5}|{6}|{7}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), count, string.Join("^", index ?? new string[] { }), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      object[,] result = database.NextVFirst(tableName, colNames, values, count, index);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-NextVFirst|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result.GetLength(0)));

      foreach (var v in result) {
        Trace.WriteIf(ssIntfData.Enabled, string.Format("{0};", v));
      }

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-NextVFirst|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result.GetLength(0)));

      return result;
    }

    /// <summary>
    /// Mirror of Next: values may come back replaced by ref, and both sides are data-traced.
    /// </summary>
    public bool Prev(string moniker, string tableName, string[] colNames, ref object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Prev|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      bool result = database.Prev(tableName, colNames, ref values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Prev|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      return result;
    }

    /// <summary>
    /// Mirror of NextFirst, forwarding to the database's PrevFirst.
    /// </summary>
    public bool PrevFirst(string moniker, string tableName, string[] colNames, ref object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+PrevFirst|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      bool result = database.PrevFirst(tableName, colNames, ref values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-PrevFirst|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      return result;
    }

    /// <summary>
    /// Passes a null index to the long form.
    /// </summary>
    public object[,] PrevV(string moniker, string tableName, string[] colNames, object[] values, long count) {
      return this.PrevV(moniker, tableName, colNames, values, count, null);
    }

    /// <summary>
    /// Same tracing and row count as NextV, forwarding to the database's PrevV.
    /// </summary>
    public object[,] PrevV(string moniker, string tableName, string[] colNames, object[] values, long count, string[] index) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+PrevV|{2}|{3}|{4}|{5}|{6}|{7}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), count, string.Join("^", index ?? new string[] { }), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      object[,] result = database.PrevV(tableName, colNames, values, count, index);
      foreach (var v in result) {
        Trace.WriteIf(ssIntfData.Enabled, string.Format("{0};", v));
      }
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-PrevV|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result.GetLength(0)));

      return result;
    }

    /// <summary>
    /// Passes a null index to the long form.
    /// </summary>
    public object[,] PrevVFirst(string moniker, string tableName, string[] colNames, object[] values, long count) {
      return this.PrevVFirst(moniker, tableName, colNames, values, count, null);
    }

    /// <summary>
    /// Same tracing and row count as NextV, forwarding to the database's PrevVFirst.
    /// </summary>
    public object[,] PrevVFirst(string moniker, string tableName, string[] colNames, object[] values, long count, string[] index) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+PrevVFirst|{2}|{3}|{4}|{5}|{6}|{7}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames), count, string.Join("^", index ?? new string[] { }), string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      object[,] result = database.PrevVFirst(tableName, colNames, values, count, index);
      foreach (var v in result) {
        Trace.WriteIf(ssIntfData.Enabled, string.Format("{0};", v));
      }
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-PrevVFirst|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result.GetLength(0)));

      return result;
    }

    /// <summary>
    /// sqlParams and paramValues must be non-null, because their trace strings are built whether or
    /// not tracing is on. The moniker is passed on to the database again as the first argument,
    /// together with the SQL text and parameters.
    /// </summary>
    public object[,] Query(string moniker, string sql, string[] sqlParams, object[] paramValues) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Query|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, sql, string.Join("^", sqlParams), string.Join("^", Array.ConvertAll(paramValues, o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(paramValues, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      object[,] result = database.Query(moniker, sql, sqlParams, paramValues);
      foreach (var v in result) {
        Trace.WriteIf(ssIntfData.Enabled, string.Format("{0};", v));
      }
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Query|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result.GetLength(0)));

      return result;
    }

    /// <summary>
    /// Like Insert, the entry trace lists column names only, and the full values go to the data
    /// switch.
    /// </summary>
    public void Set(string moniker, string tableName, string[] colNames, object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Set|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames)));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      database.Set(tableName, colNames, values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Disposes every open database whatever its mount count and empties the table. Later calls
    /// must mount again or rely on autoMount, and a pending Unmount for a cleared moniker finds
    /// nothing and does nothing.
    /// </summary>
    public void Shutdown() {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Shutdown", ssIntf.DisplayName, DateTime.Now.ToString("o")));

      lock (dbs) {
        foreach (var db in dbs.Values) {
          if (db.Database != null) {
            db.Database.Dispose();
          }
        }
        // Cleared inside the lock after the loop, so no lookup sees an entry whose database has
        // already been disposed.
        dbs.Clear();
      }

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Shutdown", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Plain release: drop is false, so the file is never deleted.
    /// </summary>
    public void Unmount(string moniker) {
      Unmount(moniker, false);
    }

    /// <summary>
    /// An unknown moniker is ignored. Otherwise the count drops by one, and at zero or below the
    /// entry is removed and its database disposed. Two mounts followed by Unmount(m, true) only
    /// lower the count to 1 and delete nothing.
    /// </summary>
    public void Unmount(string moniker, bool drop) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Unmount|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, drop));

      lock (dbs) {
        databaseInfo info;
        if (dbs.TryGetValue(moniker, out info)) {
          info.MountCount -= 1;
          if (info.MountCount <= 0) {
            var db = info.Database;
            // Removed before Dispose, so a Dispose that throws still leaves the moniker
            // unregistered.
            dbs.Remove(moniker);
            if (db != null) {
              db.Dispose();
            }
            // Runs only after Dispose, so this server no longer holds the file open. With a null
            // baseDir the moniker alone is used as the path, and a missing file is skipped.
            if (drop) {
              var path = baseDir + moniker;
              if (File.Exists(path)) {
                File.Delete(path);
              }
            }
          }
        }
      }

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Unmount", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    /// <summary>
    /// Like Set, only column names go to the entry trace, while values go to the data switch in
    /// full.
    /// </summary>
    public void Update(string moniker, string tableName, string[] colNames, object[] values) {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Update|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker, tableName, string.Join("^", colNames)));
      Trace.WriteLineIf(ssIntfData.Enabled, string.Join("^", Array.ConvertAll(values, o => string.Format("{0}", o))));

      var database = getDatabase(moniker);
      if (database == null) {
        throw new ArgumentException("Zadany moniker " + moniker + " neni mezi platnymi", "moniker");
      }

      database.Update(tableName, colNames, values);

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Update", ssIntf.DisplayName, DateTime.Now.ToString("o")));
    }

    #endregion

    #region Metody

    /// <summary>
    /// Returns the registered database, or null when it is missing and autoMount is off. With
    /// autoMount on, it mounts the moniker and returns the new entry. Mount locks dbs again while
    /// this lock is held, which works because a C# lock can be re-entered by the same thread. An
    /// auto-mount raises the count like any Mount, so the database stays open until a matching
    /// Unmount or Shutdown.
    /// </summary>
    private ISqlDatabase getDatabase(string moniker) {
      ISqlDatabase result = null;
      databaseInfo info;
      lock (dbs) {
        if (dbs.TryGetValue(moniker, out info)) {
          result = info.Database;
        } else if (autoMount) {
          Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+AutoMount|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), moniker));
          // If the SqlDatabase constructor fails, the exception propagates out of getDatabase to
          // the public caller.
          Mount(moniker);

          // Read again after Mount; the entry is present whenever Mount returned normally.
          if (dbs.TryGetValue(moniker, out info)) {
            result = info.Database;
          }
        }
      }
      return result;
    }

    #endregion
  }
}
