/*
 * Reads a database's table schema once, through a provider assembly chosen at run time, and
 * answers lookups about tables, columns, index columns and parent/child table chains from that
 * in-memory snapshot. The constructor loads the provider assembly, or reuses it from a
 * process-wide cache. LoadSchema then opens a connection created by reflection, lists the tables
 * and stores the built TableNode map in tableList, which the later lookups read. The index queries
 * build on each other: GetSuperIndexColumnNames walks GetParentTablesDown,
 * GetVariantIndexColumnNames subtracts that result, and PerformSchemaQuery hands both to
 * SchemaQuery. SchemaQuery sorts a caller's column list into parent, variant, value, filter, order
 * and unknown positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using valvivex.lib;

namespace MSQL
{
    public class SchemaReader : ISchemaReader, IDisposable
    {
        /// <summary>
        /// Cache of loaded provider assemblies keyed by provider file name. Being static, it is
        /// shared by every SchemaReader in the process, so a provider loaded by one instance is
        /// reused by later ones.
        /// </summary>
        private static IDictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>();
        /// <summary>
        /// Gates every Trace.WriteLineIf in this class. Its default value "0" leaves tracing off
        /// unless configuration enables the switch.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(SchemaReader).Name, "Protokoluje cinnost tridy SchemaReader", "0");

        private Assembly assembly;
        private IConnectionInfo connectionInfo;
        /// <summary>
        /// Maps table names to schema nodes and is replaced wholesale by LoadSchema. Most lookups
        /// below lowercase the requested name before searching this map.
        /// </summary>
        private IDictionary<string, TableNode> tableList = new Dictionary<string, TableNode>();

        public SchemaReader(IConnectionInfo connectionInfo)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+SchemaReader|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), connectionInfo));
            this.connectionInfo = connectionInfo;
            // The assembly must be loaded before LoadSchema runs, because LoadSchema calls
            // CreateConnection, which instantiates the connection type from this assembly.
            assembly = loadAssembly(connectionInfo);
            LoadSchema();
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-SchemaReader|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// Builds the connection info from its parts and then runs the same load sequence as the
        /// main constructor.
        /// </summary>
        public SchemaReader(string moniker, bool createNew, string baseDir, valvivex.lib.IValvivexServerConfig valvivexServerConfig)
            : this(new ConnectionInfo(moniker, createNew, baseDir, valvivexServerConfig))
        {
        }

        public ISchemaReaderHelper Helper
        {
            // This is the same helper that LoadSchema uses to list the database tables.
            get { return connectionInfo.DbHelper; }
        }

        /// <summary>
        /// Turns a raw value into a column's CLR type. Null, SQL null types (INullable.IsNull) and
        /// an empty string bound for a value-type column all become DBNull.Value. The remaining
        /// cases end in Convert.ChangeType with the invariant culture, so text such as "1.5" parses
        /// the same under any locale. An empty string for a string column falls through and stays
        /// empty.
        /// </summary>
        public static object ChangeType(object inputValue, Type columnType)
        {
            try
            {
                if (inputValue == null)
                {
                    return DBNull.Value;
                }
                if (inputValue is INullable && ((INullable)inputValue).IsNull)
                {
                    return DBNull.Value;
                }
                if (string.Empty.Equals(inputValue) && columnType.IsValueType)
                {
                    return DBNull.Value;
                }
                // Malformed text makes the Guid constructor throw FormatException, which is not
                // caught below and passes through unwrapped.
                if (typeof(Guid).Equals(columnType) && inputValue is string)
                {
                    return new Guid((string)inputValue);
                }
                // Boolean text is first parsed as "true"/"false" in any case, then as an integer,
                // where zero is false and any other number is true. For example, "0" gives false
                // and "-3" gives true. Any other text goes to Convert.ChangeType, which rejects
                // it.
                if (typeof(bool).Equals(columnType) && inputValue is string)
                {
                    bool value;
                    if (bool.TryParse((string)inputValue, out value))
                    {
                        return value;
                    }
                    int i;
                    if (int.TryParse((string)inputValue, out i))
                    {
                        return !(i == 0);
                    }
                    return Convert.ChangeType(inputValue, columnType, CultureInfo.InvariantCulture);
                }
                if (inputValue is Guid && typeof(string).Equals(columnType))
                {
                    return ((Guid)inputValue).ToString();
                }
                // XML nodes bound for a string column are stored as OuterXml, so the element's own
                // tags are kept along with its content.
                if (inputValue is XmlElement && typeof(string).Equals(columnType))
                {
                    return ((XmlElement)inputValue).OuterXml;
                }
                if (inputValue is XmlDocument && typeof(string).Equals(columnType))
                {
                    return ((XmlDocument)inputValue).OuterXml;
                }
                return Convert.ChangeType(inputValue, columnType, CultureInfo.InvariantCulture);
            }
            catch (InvalidCastException ex)
            {
                // Only InvalidCastException is rewrapped with the value and target type in the
                // message. Format and overflow errors from the conversions propagate unchanged.
                throw new InvalidCastException(string.Format("Nepodarilo se konvertovat {0} na typ {1}", inputValue, columnType), ex);
            }
        }

        /// <summary>
        /// Maps the DbType codes this class supports to CLR types. String and AnsiString both map
        /// to string, Date and DateTime both map to DateTime, and Xml maps to string, which matches
        /// ChangeType turning XML nodes into text. Any other code, for example DbType.Int16 or
        /// DbType.Double, throws ArgumentException, so GetColumnType fails for such columns.
        /// </summary>
        public static Type DbType2Type(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.String:
                    return typeof(string);
                case DbType.AnsiString:
                    return typeof(string);
                case DbType.DateTime:
                    return typeof(DateTime);
                case DbType.Int32:
                    return typeof(int);
                case DbType.Int64:
                    return typeof(long);
                case DbType.Guid:
                    return typeof(Guid);
                case DbType.Date:
                    return typeof(DateTime);
                case DbType.Boolean:
                    return typeof(bool);
                case DbType.Decimal:
                    return typeof(decimal);
                case DbType.Binary:
                    return typeof(byte[]);
                case DbType.Xml:
                    return typeof(string);
                default:
                    throw new ArgumentException(string.Format("Neznamy datovy typ {0}", dbType));
            }
        }

        /// <summary>
        /// Each call returns a new, unopened connection that the caller owns and must dispose, as
        /// LoadSchema does.
        /// </summary>
        public IDbConnection CreateConnection()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+CreateConnection|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            IDbConnection result = buildConnection(connectionInfo, assembly);
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-CreateConnection|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            return result;
        }

        /// <summary>
        /// Clears the provider's connection pools by invoking a static ClearAllPools method found
        /// by reflection on the connection type. The Npgsql connection type is skipped. Because the
        /// call is static, it is not tied to connections made by this instance.
        /// </summary>
        public void Dispose()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+Dispose|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            Type type = assembly.GetType(connectionInfo.ConnectionTypeName);
            if (!"NpgsqlConnection".Equals(type.Name))
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|ClearAllPools|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                MethodInfo method = type.GetMethod("ClearAllPools");
                method.Invoke(null, null);
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-Dispose|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// Looks up the name exactly as given, without lowercasing it.
        /// </summary>
        public bool ExistsTable(string tableName)
        {
            TableNode tableNode;
            return tableList.TryGetValue(tableName, out tableNode);
        }

        /// <summary>
        /// The table is checked here so that an unknown name throws when this method is called,
        /// before the lazy iterator in getChildTablesUp is enumerated. The name is used as given.
        /// </summary>
        public IEnumerable<string> GetChildTablesUp(string tableName)
        {
            TableNode tableNode;
            if (!tableList.TryGetValue(tableName, out tableNode))
            {
                throw new ArgumentException(string.Format("Neexistuje tabulka {0}", tableName), "tableName");
            }
            return getChildTablesUp(tableNode);
        }

        /// <summary>
        /// Table and column names are both matched by lowercasing them. An unknown table or column
        /// throws ArgumentException naming the offending parameter.
        /// </summary>
        public DbType GetColumnDataType(string tableName, string columnName)
        {
            TableNode tableNode;
            if (!tableList.TryGetValue(tableName.ToLowerInvariant(), out tableNode))
            {
                throw new ArgumentException(string.Format("Nenalezena tabulka {0}", tableName), "tableName");
            }
            ColumnInfo columnInfo;
            if (!tableNode.Table.Columns.TryGetValue(columnName.ToLowerInvariant(), out columnInfo))
            {
                throw new ArgumentException(string.Format("Nenalezeny sloupec {0}", columnName), "columnName");
            }
            return columnInfo.DataType;
        }

        /// <summary>
        /// Returns the key collection of the table's column map, so names come back in the form
        /// stored as keys.
        /// </summary>
        public ICollection<string> GetColumnNames(string tableName)
        {
            TableNode tableNode;
            if (!tableList.TryGetValue(tableName.ToLowerInvariant(), out tableNode))
            {
                throw new ArgumentException(string.Format("Nenalezena tabulka {0}", tableName), "tableName");
            }
            return tableNode.Table.Columns.Keys;
        }

        public Type GetColumnType(string tableName, string columnName)
        {
            DbType dbType = GetColumnDataType(tableName, columnName);
            return DbType2Type(dbType);
        }

        /// <summary>
        /// Returns the table's index column names in their stored order.
        /// </summary>
        public string[] GetIndexColumnNames(string tableName)
        {
            TableNode tableNode;
            if (!tableList.TryGetValue(tableName.ToLowerInvariant(), out tableNode))
            {
                throw new ArgumentException(string.Format("Nenalezena tabulka {0}", tableName), "tableName");
            }
            return tableNode.Table.IndexColumnNames;
        }

        /// <summary>
        /// Returns true for any known column of the table, whether it is an index column or a value
        /// column.
        /// </summary>
        public bool GetIsColumnName(string tableName, string columnName)
        {
            TableNode tableNode;
            if (!tableList.TryGetValue(tableName.ToLowerInvariant(), out tableNode))
            {
                throw new ArgumentException(string.Format("Nenalezena tabulka {0}", tableName), "tableName");
            }
            return tableNode.Table.Columns.ContainsKey(columnName.ToLowerInvariant());
        }

        /// <summary>
        /// Lazy iterator that yields the nearest parent first, then that parent's parent, until it
        /// reaches a node without a parent: for a chain C→P→G it yields P and then G. Because the
        /// method is an iterator, the table check and its exception happen at the first MoveNext,
        /// not when the method is called. Parent names are read from tableList with the indexer, so
        /// each one must be a key there.
        /// </summary>
        public IEnumerable<string> GetParentTablesDown(string tableName)
        {
            TableNode tableNode;
            if (!tableList.TryGetValue(tableName.ToLowerInvariant(), out tableNode))
            {
                throw new ArgumentException(string.Format("Ve schématu nenalezena tabulka {0}.", tableName), "tableName");
            }
            string parentTableName = tableNode.ParentTable;
            while (parentTableName != null)
            {
                yield return parentTableName;
                parentTableName = tableList[parentTableName].ParentTable;
            }
        }

        /// <summary>
        /// Reverses the parent chain: Stack.ToArray returns items in pop order, so for C→P→G the
        /// result is [G, P], with the topmost ancestor first.
        /// </summary>
        public string[] GetParentTablesUp(string tableName)
        {
            Stack<string> stack = new Stack<string>();
            foreach (string item in GetParentTablesDown(tableName))
            {
                stack.Push(item);
            }
            return stack.ToArray();
        }

        /// <summary>
        /// Returns the index columns of the nearest ancestor whose index has fewer columns than
        /// this table's index. Ancestors whose index is as long or longer are skipped. Example:
        /// table index (a,b,c), parent index (a,b,c), grandparent index (a,b) returns [a,b]. If no
        /// such ancestor exists, including when the table has no parent, the result is an empty
        /// array.
        /// </summary>
        public string[] GetSuperIndexColumnNames(string tableName)
        {
            string[] indexColumns = GetIndexColumnNames(tableName);
            string[] result = new string[0];
            foreach (string parentTable in GetParentTablesDown(tableName))
            {
                string[] parentIndexColumns = GetIndexColumnNames(parentTable);
                if (parentIndexColumns.Length < indexColumns.Length)
                {
                    result = parentIndexColumns;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns this table's index columns that are not in the super index, lowercased and in
        /// index order. Example: index (a,b,c) with super index (a,b) gives [c]; with an empty
        /// super index, every index column is returned.
        /// </summary>
        public string[] GetVariantIndexColumnNames(string tableName)
        {
            string[] indexColumns = GetIndexColumnNames(tableName);
            string[] superIndexColumns = GetSuperIndexColumnNames(tableName);
            // BinarySearch below needs the array sorted with the same default comparer, which is
            // the one Array.Sort uses here.
            Array.Sort(superIndexColumns);
            Queue<string> variantColumnNames = new Queue<string>();
            foreach (string item in indexColumns)
            {
                if (Array.BinarySearch<string>(superIndexColumns, item) < 0)
                {
                    variantColumnNames.Enqueue(item.ToLowerInvariant());
                }
            }
            string[] result = variantColumnNames.ToArray();
            return result;
        }

        /// <summary>
        /// Rebuilds the table map from the live database. It opens a fresh connection and asks the
        /// helper for the table names. SchemaReaderTool then derives parent links from those names
        /// and builds the full nodes, which replace tableList. If listing or building throws, the
        /// connection is still disposed in finally and tableList keeps its previous contents.
        /// </summary>
        public void LoadSchema()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoadSchema|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            IDbConnection connection = CreateConnection();
            try
            {
                // The logger wraps only the Open call.
                using (new DbConnectionLogger(connection))
                {
                    connection.Open();
                }
                IEnumerable<string> tableNames = connectionInfo.DbHelper.ListTables(connection);
                // The comma-joined name list is built solely for the trace line below.
                StringBuilder sb = new StringBuilder();
                foreach (string item in tableNames)
                {
                    sb.AppendFormat("{0},", item);
                }
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|tableList|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), sb));
                IDictionary<string, string> parentTableNames = SchemaReaderTool.FindParentTablesByName(tableNames);
                tableList = SchemaReaderTool.BuildFullTableNode(parentTableNames, connectionInfo.DbHelper, connection);
            }
            finally
            {
                if (connection != null)
                {
                    connection.Dispose();
                }
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoadSchema|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// Collects the table's super index, variant index and column names, and lets SchemaQuery
        /// classify the caller's columns and index entries against them. An unknown table throws
        /// ArgumentException from these lookups.
        /// </summary>
        public ISchemaQuery PerformSchemaQuery(string tableName, string[] columns, string[] index)
        {
            string[] superIndex = GetSuperIndexColumnNames(tableName);
            string[] variantIndex = GetVariantIndexColumnNames(tableName);
            ICollection<string> columnNames = GetColumnNames(tableName);
            string[] columnNameArray = new string[columnNames.Count];
            columnNames.CopyTo(columnNameArray, 0);
            return new SchemaReader.SchemaQuery(columns, index, superIndex, variantIndex, columnNameArray);
        }

        /// <summary>
        /// Splits a column list into value columns (known and not in the index) and unknown
        /// columns, both lowercased in list order, while index columns are only counted. The count
        /// must equal the size of the table's index, or ArgumentOutOfRangeException is thrown.
        /// Example: with index (a,b), the list (a,x) counts 1 of 2 and throws, while (a,b,x) passes
        /// and puts x among the value or unknown columns.
        /// </summary>
        public void SelectColumns(string tableName, SqlColumnList columnList, out string[] valueColumnNames, out string[] unknownColumnNames)
        {
            int indexedColumnCount = 0;
            Queue<string> valueQueue = new Queue<string>();
            Queue<string> unknownQueue = new Queue<string>();
            foreach (string columnName in columnList.Names)
            {
                if (getIsIndexColumnName(tableName, columnName))
                {
                    indexedColumnCount++;
                }
                else if (getIsValueColumnName(tableName, columnName))
                {
                    valueQueue.Enqueue(columnName.ToLowerInvariant());
                }
                else
                {
                    unknownQueue.Enqueue(columnName.ToLowerInvariant());
                }
            }
            if (indexedColumnCount != GetIndexColumnNames(tableName).Length)
            {
                throw new ArgumentOutOfRangeException();
            }
            valueColumnNames = new string[valueQueue.Count];
            valueQueue.CopyTo(valueColumnNames, 0);
            unknownColumnNames = new string[unknownQueue.Count];
            unknownQueue.CopyTo(unknownColumnNames, 0);
        }

        /// <summary>
        /// Creates the connection type named in the connection info through its public
        /// parameterless constructor, matching the type name case-sensitively. It then sets the
        /// connection string and returns the connection unopened.
        /// </summary>
        private static IDbConnection buildConnection(IConnectionInfo connectionInfo, Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }
            IDbConnection connection = (IDbConnection)assembly.CreateInstance(connectionInfo.ConnectionTypeName, false, BindingFlags.Instance | BindingFlags.Public, null, new object[0], CultureInfo.CurrentCulture, null);
            connection.ConnectionString = connectionInfo.ConnectionString;
            return connection;
        }

        /// <summary>
        /// Resolves the provider assembly once per provider file name and caches it in the static
        /// dictionary. The directory of this assembly's code base serves as the folder for provider
        /// files.
        /// </summary>
        private static Assembly loadAssembly(IConnectionInfo connectionInfo)
        {
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;
            // '#' is escaped as %23 first, because Uri treats a bare '#' as the start of a
            // fragment and would cut the local path there.
            string codeBaseEncoded = codeBase.Replace("#", "%23");
            Uri uri = new Uri(codeBaseEncoded);
            string binDir = Path.GetDirectoryName(uri.LocalPath);
            string provider = connectionInfo.ProviderFileName;
            string providerPath = Path.Combine(binDir, provider);
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|codebase,codebaseEncoded,binDir,provider|{1}|{2}|{3}|{4}|{5}|{6}", ssIntf.DisplayName, DateTime.Now.ToString("o"), codeBase, codeBaseEncoded, binDir, provider, providerPath));
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|provider|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), provider));
            Assembly result;
            if (!assemblies.TryGetValue(provider, out result))
            {
                // Provider names are matched case-sensitively against the lowercase names below.
                // Any other spelling reaches the default branch and is loaded as a file from the
                // bin directory.
                switch (provider)
                {
                case "system.data.dll":
                    // The framework data assembly is loaded by its full name rather than from the
                    // bin directory.
                    result = Assembly.Load("System.Data, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
                    break;
                case "system.data.sqlite.dll":
                    // A failed partial-name load is logged and leaves result null, so the provider
                    // file in the bin directory is tried below.
                    try
                    {
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|assembly1.beforeload|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

                        result = Assembly.LoadWithPartialName("System.Data.SQLite, PublicKeyToken=db937bc2d44ff139");
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|assembly1.loaded|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
                    }
                    catch (Exception ex)
                    {
                        ValvivexContainer.LogException(ex, "Selhalo načtení system.data.sqlite.dll", new StackTrace(true), null);
                        result = null;
                    }
                    break;
                case "npgsql.dll":
                    try
                    {
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|assembly1.beforeload|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

                        result = Assembly.LoadWithPartialName("Npgsql, PublicKeyToken=5d8b90d52f46fda7");
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|assembly1.loaded|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
                    }
                    catch (Exception ex)
                    {
                        ValvivexContainer.LogException(ex, "Selhalo načtení Npgsql.dll", new StackTrace(true), null);
                        result = null;
                    }
                    break;
                default:
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("loadFile|{0}", providerPath));
                    // If LoadFile throws here, the exception leaves the constructor and nothing is
                    // cached.
                    result = Assembly.LoadFile(providerPath);
                    break;
                }
                // This fallback serves the SQLite and Npgsql cases, when partial-name loading
                // threw or returned null.
                if (result == null)
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|assembly2.beforeload|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

                    result = Assembly.LoadFile(providerPath);
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|assembly2.loaded|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
                }
                // The assembly is cached only after a successful load, so a reader created after a
                // failed load tries again.
                assemblies[provider] = result;
            }
            return result;
        }

        /// <summary>
        /// Walks the descendants depth-first in preorder, yielding each child before its own
        /// subtree. Example: for children [B, C], where B has child D, the order is B, D, C. A
        /// child name missing from tableList throws InvalidOperationException, but only after that
        /// name has already been yielded.
        /// </summary>
        private IEnumerable<string> getChildTablesUp(TableNode tableNode)
        {
            string[] children = tableNode.ChildTables;
            for (int i = 0; i < children.Length; i++)
            {
                string childName = children[i];
                yield return childName;
                TableNode childNode;
                if (!tableList.TryGetValue(childName, out childNode))
                {
                    throw new InvalidOperationException(string.Format("Tabulka {0} není v kompletním seznamu tabulek.", childName));
                }
                foreach (string item in getChildTablesUp(childNode))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// True when the lowercased column name appears in the table's index column array. The
        /// array must hold lowercase names for a match to occur.
        /// </summary>
        private bool getIsIndexColumnName(string tableName, string columnName)
        {
            TableNode tableNode;
            if (!tableList.TryGetValue(tableName.ToLowerInvariant(), out tableNode))
            {
                throw new ArgumentException(string.Format("Nenalezena tabulka {0}", tableName), "tableName");
            }
            return Array.IndexOf<string>(tableNode.Table.IndexColumnNames, columnName.ToLowerInvariant()) != -1;
        }

        /// <summary>
        /// A value column is a known column that is not an index column. A name in neither set
        /// returns false, and SelectColumns then treats it as unknown.
        /// </summary>
        private bool getIsValueColumnName(string tableName, string columnName)
        {
            TableNode tableNode;
            if (!tableList.TryGetValue(tableName.ToLowerInvariant(), out tableNode))
            {
                throw new ArgumentException(string.Format("Nenalezena tabulka {0}", tableName), "tableName");
            }
            bool isValueColumn = Array.IndexOf<string>(tableNode.Table.IndexColumnNames, columnName.ToLowerInvariant()) == -1;
            if (isValueColumn)
            {
                isValueColumn = tableNode.Table.Columns.ContainsKey(columnName.ToLowerInvariant());
            }
            return isValueColumn;
        }

        private void getParentChildTableNamesRecurse(string tableName, Queue<string> childTableList)
        {
            foreach (string childTable in tableList[tableName.ToLowerInvariant()].ChildTables)
            {
                getParentChildTableNamesRecurse(childTable, childTableList);
                childTableList.Enqueue(tableName);
            }
        }

        private string getParentTable(string tableName)
        {
            TableNode tableNode;
            if (!tableList.TryGetValue(tableName.ToLowerInvariant(), out tableNode))
            {
                throw new ArgumentException(string.Format("Nenalezena tabulka {0}", tableName), "tableName");
            }
            return tableNode.ParentTable;
        }

        /// <summary>
        /// Holds an immutable classification of one caller-supplied column list, stored as
        /// positions into that list so that rows in the same order can be read by index. Each
        /// position falls into the parent, variable, value or unknown group. Index entries then
        /// move value positions into the filter group, or add them to the order list.
        /// </summary>
        public class SchemaQuery : ISchemaQuery
        {
            /// <summary>
            /// Positions of plain index entries. These positions are removed from the value list.
            /// </summary>
            private readonly int[] filterColumns;
            /// <summary>
            /// Position and direction pairs for the order entries. These positions also remain in
            /// valueColumns.
            /// </summary>
            private readonly KeyValuePair<int, Direction>[] orderColumns;
            /// <summary>
            /// Positions of the super index columns, in super index order rather than list order.
            /// </summary>
            private readonly int[] parentColumns;
            private readonly int[] unknownColumns;
            private readonly int[] valueColumns;
            /// <summary>
            /// Positions of the variant index columns, in variant index order.
            /// </summary>
            private readonly int[] variableColumns;
            /// <summary>
            /// The caller's array, kept with its original letter case and reused for every name
            /// lookup below.
            /// </summary>
            private string[] columnNames;

            /// <summary>
            /// Classifies each lowercased name by priority: super index first, then variant index,
            /// then any other table column, and finally unknown. The key arrays and tableColumns
            /// are compared as given, so they must hold lowercase names. Example: columns [ID,
            /// Name, Age, Note], super [], variant [id], table columns {id, name, age}, index
            /// ["name", "-age"] give variable [0], filter [1], value [2], order [(2, DESC)] and
            /// unknown [3].
            /// </summary>
            public SchemaQuery(string[] columns, string[] index, string[] superIndexColumnNames, string[] variantIndexColumnNames, string[] tableColumns)
            {
                // Slots start at -1 so that a key column missing from the list can be detected
                // afterwards. A column listed twice keeps its last position.
                int[] parentIndexes = new int[superIndexColumnNames.Length];
                for (int i = 0; i < superIndexColumnNames.Length; i++)
                {
                    parentIndexes[i] = -1;
                }
                int[] variableIndexes = new int[variantIndexColumnNames.Length];
                for (int j = 0; j < variantIndexColumnNames.Length; j++)
                {
                    variableIndexes[j] = -1;
                }
                List<int> valueList = new List<int>();
                Queue<int> unknownQueue = new Queue<int>();
                for (int k = 0; k < columns.Length; k++)
                {
                    string columnName = columns[k].ToLowerInvariant();
                    int keyIndex;
                    if ((keyIndex = Array.IndexOf<string>(superIndexColumnNames, columnName)) != -1)
                    {
                        parentIndexes[keyIndex] = k;
                    }
                    else if ((keyIndex = Array.IndexOf<string>(variantIndexColumnNames, columnName)) != -1)
                    {
                        variableIndexes[keyIndex] = k;
                    }
                    else if (Array.IndexOf<string>(tableColumns, columnName) != -1)
                    {
                        valueList.Add(k);
                    }
                    else
                    {
                        unknownQueue.Enqueue(k);
                    }
                }
                // Every super and variant index column must appear in the list; otherwise an
                // ArgumentException without a message is thrown.
                if (Array.IndexOf<int>(parentIndexes, -1) != -1)
                {
                    throw new ArgumentException();
                }
                if (Array.IndexOf<int>(variableIndexes, -1) != -1)
                {
                    throw new ArgumentException();
                }
                Queue<KeyValuePair<int, Direction>> orderQueue = new Queue<KeyValuePair<int, Direction>>();
                Queue<int> filterQueue = new Queue<int>();
                if (index != null)
                {
                    foreach (string entry in index)
                    {
                        // A leading '+' or '-' marks an order entry with ascending or descending
                        // direction. Any other first character makes the whole entry a filter
                        // column name.
                        char c = entry[0];
                        Direction? direction = null;
                        switch (c)
                        {
                        case '+':
                            direction = Direction.ASC;
                            break;
                        case '-':
                            direction = Direction.DESC;
                            break;
                        default:
                            direction = null;
                            break;
                        }
                        if (direction.HasValue)
                        {
                            string orderColumnName = entry.Remove(0, 1).ToLowerInvariant();
                            // Matching is case-insensitive and only covers the remaining value
                            // positions. Naming an index column, an unknown column or a column
                            // already taken as a filter therefore throws ArgumentException.
                            int pos = valueList.FindIndex(delegate(int x)
                            {
                                return string.Compare(columns[x], orderColumnName, true) == 0;
                            });
                            if (pos != -1)
                            {
                                orderQueue.Enqueue(new KeyValuePair<int, Direction>(valueList[pos], direction.Value));
                            }
                            else
                            {
                                throw new ArgumentException(string.Format("V indexu se nesmí objevit primární klíč : sloupec {0}.", orderColumnName));
                            }
                        }
                        else
                        {
                            string filterColumnName = entry.ToLowerInvariant();
                            int pos = valueList.FindIndex(delegate(int x)
                            {
                                return string.Compare(columns[x], filterColumnName, true) == 0;
                            });
                            if (pos != -1)
                            {
                                filterQueue.Enqueue(valueList[pos]);
                                // Removing the position means a filter column is no longer
                                // reported as a data column, and a later order entry in the index
                                // cannot use it.
                                valueList.RemoveAt(pos);
                            }
                            else
                            {
                                throw new ArgumentException(string.Format("V indexu se nesmí objevit primární klíč : sloupec {0}.", filterColumnName));
                            }
                        }
                    }
                }
                columnNames = columns;
                // The arrays are exposed directly by the properties below.
                parentColumns = parentIndexes;
                filterColumns = filterQueue.ToArray();
                variableColumns = variableIndexes;
                valueColumns = valueList.ToArray();
                unknownColumns = unknownQueue.ToArray();
                orderColumns = orderQueue.ToArray();
            }

            public string[] ColumnNames
            {
                get { return columnNames; }
            }

            /// <summary>
            /// Pairs each value position with the caller's original-case name, in list order.
            /// </summary>
            public IEnumerable<KeyValuePair<int, string>> DataColumnNames
            {
                get
                {
                    foreach (int index in valueColumns)
                    {
                        yield return new KeyValuePair<int, string>(index, columnNames[index]);
                    }
                }
            }

            public int FilterColumnLength
            {
                get { return filterColumns.Length; }
            }

            public IEnumerable<KeyValuePair<int, string>> FilterColumnNames
            {
                get
                {
                    foreach (int index in filterColumns)
                    {
                        yield return new KeyValuePair<int, string>(index, columnNames[index]);
                    }
                }
            }

            public int[] FilterColumns
            {
                get { return filterColumns; }
            }

            public KeyValuePair<int, Direction>[] OrderColumnDirections
            {
                get { return orderColumns; }
            }

            /// <summary>
            /// Pairs each order column's original-case name with its direction, in the order the
            /// index entries gave.
            /// </summary>
            public IEnumerable<KeyValuePair<string, Direction>> OrderColumnNameAndDirections
            {
                get
                {
                    foreach (KeyValuePair<int, Direction> order in orderColumns)
                    {
                        yield return new KeyValuePair<string, Direction>(columnNames[order.Key], order.Value);
                    }
                }
            }

            public IEnumerable<int> OrderColumns
            {
                get
                {
                    foreach (KeyValuePair<int, Direction> order in orderColumns)
                    {
                        yield return order.Key;
                    }
                }
            }

            public int ParentColumnLength
            {
                get { return parentColumns.Length; }
            }

            /// <summary>
            /// Pairs each super index position with its name, in super index order.
            /// </summary>
            public IEnumerable<KeyValuePair<int, string>> ParentColumnNames
            {
                get
                {
                    foreach (int index in parentColumns)
                    {
                        yield return new KeyValuePair<int, string>(index, columnNames[index]);
                    }
                }
            }

            public int[] ParentColumns
            {
                get { return parentColumns; }
            }

            public IEnumerable<KeyValuePair<int, string>> UnknownColumnNames
            {
                get
                {
                    foreach (int index in unknownColumns)
                    {
                        yield return new KeyValuePair<int, string>(index, columnNames[index]);
                    }
                }
            }

            public int[] UnknownColumns
            {
                get { return unknownColumns; }
            }

            public int[] ValueColumns
            {
                get { return valueColumns; }
            }

            public int VariableColumnLength
            {
                get { return variableColumns.Length; }
            }

            /// <summary>
            /// Pairs each variant index position with its name, in variant index order.
            /// </summary>
            public IEnumerable<KeyValuePair<int, string>> VariableColumnNames
            {
                get
                {
                    foreach (int index in variableColumns)
                    {
                        yield return new KeyValuePair<int, string>(index, columnNames[index]);
                    }
                }
            }

            public int[] VariableColumns
            {
                get { return variableColumns; }
            }
        }
    }
}
