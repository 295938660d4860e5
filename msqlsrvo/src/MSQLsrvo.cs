/*
 * Wraps one open ADO.NET connection to a database and turns table-level calls into generated,
 * parameterized SQL. An instance is built either from an existing SqlDatabase or from a server
 * plus moniker. The second form mounts the database, and Dispose unmounts it again. Most public
 * methods take their key columns, column types and SQL dialect from db.Schema, convert each
 * supplied value to the column's CLR type with SchemaReader.ChangeType, and run the statement
 * through the Sql helpers on the shared connection. Query is the exception: it runs caller-written
 * SQL with typed parameters. Set, Delete and DeleteAll group their statements in a serializable
 * transaction, while the other methods pass no transaction. ColumnInfo is a small serializable
 * value object whose equality ignores the letter case of table and column names.
 */
namespace MSQL {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using System.Data;
    using System.Data.Common;
    
    /// <summary>
    /// One instance owns one open connection (con) and, when built from a server, one mount of the
    /// database; Dispose releases both. Table and column names are spliced into the SQL text as
    /// given, while values are passed as parameters named "@" plus the column name.
    /// </summary>
    public
    class SqlDatabaseConnection: IDisposable {
        
        /// <summary>
        /// Trace switch named after the class; with its default value "0" it stays off until
        /// enabled in configuration. When on, the constructors, NextVFirst and Query write entry
        /// (+) and exit (-) lines shaped as [switch]|ISO 8601 round-trip timestamp|name|session id.
        /// </summary>
        static BooleanSwitch ssIntf= new BooleanSwitch(typeof(SqlDatabaseConnection).Name,
                                                       "Protokoluje cinnost tridy SqlDatabaseConnection","0");
        /// <summary>
        /// Second switch, named with a "Data" suffix; only Query consults it, to dump its SQL text,
        /// parameter specs, parameter values and the size of the result.
        /// </summary>
        static BooleanSwitch ssIntfData= new BooleanSwitch(typeof(SqlDatabaseConnection).Name+"Data",
                                                           "Protokoluje cinnost tridy SqlDatabaseConnection","0");

        /// <summary>
        /// Connection shared by every method of the instance; Dispose sets it to null after
        /// disposing it.
        /// </summary>
        private IDbConnection con;
        /// <summary>
        /// Database whose Schema supplies the connection, key column lists, column types, column
        /// selection and the dialect helper.
        /// </summary>
        private SqlDatabase db;
        /// <summary>
        /// Name under which the database was mounted; Dispose passes it to server.Unmount.
        /// </summary>
        private string moniker;
        /// <summary>
        /// Used only to tag trace lines; the SqlDatabase constructor never sets it, so its trace
        /// lines show an empty session id, because String.Format prints null as empty.
        /// </summary>
        private string sessionId;
        /// <summary>
        /// Non-null only when the server constructor mounted the database, and that is what makes
        /// Dispose unmount it.
        /// </summary>
        private SqlServer server;
        
        /// <summary>
        /// vytvoř nové připojení pro danou databázi
        /// </summary>
        /// <param name="db">databáze</param>
        public
        SqlDatabaseConnection(SqlDatabase db) {
            if(ssIntf.Enabled) Trace.WriteLine(String.Format("[{0}]|{1}|+SqlDatabaseConnection|{2}",
                                                             ssIntf.DisplayName,
                                                             DateTime.Now.ToString("o"),
                                                             sessionId));    

            // server stays null here, so Dispose will close this connection but will not unmount
            // the database, which the caller supplied already mounted.
            server= null;
            this.db= db;
            this.moniker= db.Moniker;
            // The connection comes from the given database's schema and is opened at once, so the
            // object is ready to use when the constructor returns; if Open throws, the constructor
            // fails.
            this.con= db.Schema.CreateConnection();
            // Open runs inside a DbConnectionLogger scope, which is disposed right after Open
            // returns or throws.
            using(new DbConnectionLogger(this.con)) {
                this.con.Open();
            }
            if(ssIntf.Enabled) Trace.WriteLine(String.Format("[{0}]|{1}|-SqlDatabaseConnection|{2}",
                                                             ssIntf.DisplayName,
                                                             DateTime.Now.ToString("o"),
                                                             sessionId));    
        } //SqlDatabaseConnection

        /// <summary>
        /// vytvoř nové připojení pro danou databázi
        /// </summary>
        /// <param name="server">server</param>
        /// <param name="moniker">databáze</param>
        public
        SqlDatabaseConnection(SqlServer server, string moniker, string sessionId= null, 
                              ISchemaReaderCache schemaReaderCache= null) {
            // One stopwatch times the three phases: mount, connection creation and open. It is
            // restarted with Start but never Reset, so each logged duration is cumulative. For
            // example, a 40 ms mount followed by 5 ms of connection creation logs 40 and then 45.
            var oStopwatch= new Stopwatch();
            oStopwatch.Start();
            
            // Stored before the first trace line so that every trace of this instance carries the
            // session id.
            this.sessionId= sessionId;
            if(ssIntf.Enabled) Trace.WriteLine(String.Format("[{0}]|{1}|+SqlDatabaseConnection|{2}|{3}",
                                                             ssIntf.DisplayName,
                                                             DateTime.Now.ToString("o"),
                                                             sessionId, moniker));    
            
            this.server= server;
            this.moniker= moniker;
            // Mount fills this.db through its out parameter; the false and null arguments and the
            // optional schema reader cache are passed straight through.
            this.server.Mount(moniker,false,null,out this.db,schemaReaderCache);
            if(ssIntf.Enabled) Trace.WriteLine(String.Format("[{0}]|{1}|SqlDatabaseConnection-MountDuration|{2}|{3}",
                                                             ssIntf.DisplayName,
                                                             DateTime.Now.ToString("o"),
                                                             sessionId, oStopwatch.ElapsedMilliseconds));    
            oStopwatch.Stop();
            
            oStopwatch.Start();
            // The connection comes from the schema of the database just mounted, so this step must
            // follow Mount.
            this.con= db.Schema.CreateConnection();
            if(ssIntf.Enabled) Trace.WriteLine(String.Format("[{0}]|{1}|SqlDatabaseConnection-db.Schema.CreateConnection|{2}|{3}",
                                                             ssIntf.DisplayName,
                                                             DateTime.Now.ToString("o"),
                                                             sessionId, oStopwatch.ElapsedMilliseconds));    
            oStopwatch.Stop();
            
            oStopwatch.Start();
            // Same logged Open as in the other constructor; the traced time after it covers all
            // three phases.
            using(new DbConnectionLogger(this.con)) {
                this.con.Open();
            }
            if(ssIntf.Enabled) Trace.WriteLine(String.Format("[{0}]|{1}|SqlDatabaseConnection-this.con.Open()|{2}|{3}",
                                                             ssIntf.DisplayName,
                                                             DateTime.Now.ToString("o"),
                                                             sessionId, oStopwatch.ElapsedMilliseconds));    
            
            if(ssIntf.Enabled) Trace.WriteLine(String.Format("[{0}]|{1}|-SqlDatabaseConnection|{2}",
                                                             ssIntf.DisplayName,
                                                             DateTime.Now.ToString("o"),
                                                             sessionId));    
        } //SqlDatabaseConnection

        /// <summary>
        /// spojení s daty
        /// </summary>
        public 
        IDbConnection Connection{
            // Returns null once Dispose has run.
            get{
                return con;
            }
        } //Connection

        /// <summary>
        /// databáze
        /// </summary>
        public
        SqlDatabase Database{
            get{
                return db;
            }
        } //Database

        /// <summary>
        /// subprocedura pro mazání vnitřních tabulek
        /// </summary>
        /// <param name="tableName">název tabulky</param>
        /// <param name="indexColumnNames">pole jmen sloupců PK</param>
        /// <param name="colNames">dodaná jména sloupců</param>
        /// <param name="values">dodané hodnoty</param>
        /// <param name="delTrans">současná transkace</param>
        /// <param name="con">spojení</param>
        public
        void delete(string tableName, string[] indexColumnNames, string[] colNames, 
                    object[] values, IDbTransaction delTrans, 
                    IDbConnection con) {
            // Builds DELETE FROM table WHERE k1=@k1 AND k2=@k2 from the given key columns and runs
            // it in the caller's transaction on the caller's connection. For example, keys [id,
            // ver] with colNames [id, ver, text] and values [5, 2, "x"] delete the row with id=5
            // and ver=2, and text plays no part.
            var oColumnList= new SqlColumnList(colNames, values);
            var oSql= new StringBuilder();
            oSql.AppendFormat("DELETE FROM {0}", tableName);
            {
                // The separator puts " WHERE " before the first key column and " AND " before the
                // later ones; an empty key list produces no WHERE clause at all.
                var oSeparator= new Separator(" WHERE "," AND ");
                foreach(var colName in indexColumnNames) {
                    oSql.AppendFormat("{0}{1}=@{1}", oSeparator, colName);
                }
            }
            var oSqlP= new SqlP[indexColumnNames.Length];
            for(int i= 0; i<indexColumnNames.Length; i++) {
                string colName= indexColumnNames[i];
                // Each key column's value is looked up by name among the supplied columns and
                // converted to that column's CLR type before binding.
                var oInputValue= oColumnList[colName];
                oSqlP[i]= new SqlP("@"+colName,
                                  db.Schema.GetColumnDataType(tableName,colName), 
                                  SchemaReader.ChangeType(oInputValue,
                                                          db.Schema.GetColumnType(tableName,colName)));
            }
            // Runs on the connection and transaction passed in, which need not be this.con.
            Sql.ExecuteNonQuery(con, delTrans, oSql.ToString(), oSqlP);
            
        } //delete

        /// <summary>
        /// Smaž součástky tabulky. 
        /// O vnější tabulky se nestaráme, očekává se, že interní data očesají samy v případě potřeby.
        /// </summary>
        /// <param name="tableName">název tabulky</param>
        /// <param name="columnNames">dodaná jména sloupců</param>
        /// <param name="columnValues">dodané hodnoty</param>
        public
        void Delete(string tableName, string[] columnNames, object[] columnValues) {
            // Deletes the row identified by the table's index columns. In the same serializable
            // transaction it then deletes rows with the same key values from each table returned
            // by GetChildTablesUp, in the order they are returned.
            var oColumnList= new SqlColumnList(columnNames, columnValues);
            string[] oIndexColumnNames= db.Schema.GetIndexColumnNames(tableName);
            // If any delete throws, leaving the using block disposes the uncommitted transaction,
            // which rolls it back, so none of the deletes is kept.
            using (IDbTransaction delTrans= con.BeginTransaction(IsolationLevel.Serializable)) {
                delete(tableName, oIndexColumnNames, columnNames, columnValues, delTrans, con);
                foreach(var subtable in db.Schema.GetChildTablesUp(tableName)) {
                    // Child tables are filtered by the parent table's key column names and values,
                    // so each child table must have columns with those names.
                    delete(subtable, oIndexColumnNames, columnNames, columnValues, delTrans, con);
                }
                delTrans.Commit();
            }
        } //Delete

        /// <summary>
        /// Smaž tabulku včetně super indexových jednoznačných dat.
        /// O vnější tabulky se nestaráme, očekává se, že interní data očesají samy v případě potřeby.
        /// </summary>
        /// <param name="tableName">název tabulky</param>
        /// <param name="columnNames">dodaná jména sloupců</param>
        /// <param name="columnValues">dodané hodnoty</param>
        public
        void DeleteAll(string tableName, string[] columnNames, object[] columnValues) {
            var oColumnList= new SqlColumnList(columnNames, columnValues);
            // Same flow as Delete, but rows are matched on the super-index columns instead of the
            // index columns, so every row in the table and its child tables whose super-index
            // values equal the supplied ones is removed.
            string[] oIndexColumnNames= db.Schema.GetSuperIndexColumnNames(tableName);
            using (IDbTransaction delTrans= con.BeginTransaction(IsolationLevel.Serializable)) {
                delete(tableName, oIndexColumnNames, columnNames, columnValues, delTrans, con);
                foreach(var subtable in db.Schema.GetChildTablesUp(tableName)) {
                    delete(subtable, oIndexColumnNames, columnNames, columnValues, delTrans, con);
                }
                delTrans.Commit();
            }
        } // DeleteAll

        /// <summary>
        /// uvolni připojení a odpoj databázi
        /// </summary>
        public
        void Dispose() {
            // Each field is nulled after release, so a second Dispose does nothing. The connection
            // is closed before the database is unmounted.
            if(con!=null) {
                con.Dispose();
                con= null;
            }
            if(server!=null) {
                // Reached only for objects built by the server constructor, the only path that
                // sets server.
                server.Unmount(moniker);
                server= null;
            }
        } //Dispose

        /// <summary>
        /// vytvoř otcovské tabulky, napřed dolů. 
        /// Předpokládám, že řádky s chybějící klíčem tak pokrývám. Obráceně už ne.
        /// Takže hledám chybějící klíče.)
        /// </summary>
        /// <param name="tableName">explicitní tabulka kvuli prvnimu cyklu</param>
        public
        void EnforceConstraints(string tableName) {
            // Walks the parent chain from GetParentTablesDown. For each parent it inserts a
            // key-only row for every key that the previous table in the chain references but the
            // parent lacks. The first step compares the parent with tableName, and each later step
            // compares with the parent handled just before, so keys inserted into one parent are
            // already present when that parent's own parent is checked.
            var oSubTableName= tableName;
            var oParentTableNames= db.Schema.GetParentTablesDown(tableName);
            foreach(var parentTableName in oParentTableNames) {
                var oIndexColumnNames= db.Schema.GetIndexColumnNames(parentTableName);
                // One value buffer is reused for every returned row: each row's key values are
                // copied into it and inserted before the next Read overwrites them.
                var oMissingColValues= new object[oIndexColumnNames.Length];
                // dotaz na existenci všech indexových otců
                var oSql= new StringBuilder();
                // SqlGen.MissingPublicKeys writes the query text into oSql; its result columns are
                // then read by the parent's index column names.
                SqlGen.MissingPublicKeys(oSql, parentTableName, oSubTableName, oIndexColumnNames);
                using(var oCmd= con.CreateCommand()) {
                    oCmd.CommandText= oSql.ToString();
                    using(var oReader= oCmd.ExecuteReader(CommandBehavior.SingleResult)) {
                        while(oReader.Read()) {
                            int i= 0;
                            foreach(string oIndexColumnName in oIndexColumnNames) {
                                int oOrdinal= oReader.GetOrdinal(oIndexColumnName);
                                oMissingColValues[i++]= oReader.GetValue(oOrdinal);
                            }
                            var oMissingColList= new SqlColumnList(oIndexColumnNames,oMissingColValues);
                            // Only the key columns are inserted, and no transaction is used, so
                            // each inserted parent row is written on its own.
                            insert(parentTableName, oMissingColList, null, con);
                        }
                    }
                }
                // The parent just handled becomes the referencing table for the next, more distant
                // parent.
                oSubTableName= parentTableName;
            }
        } //EnforceConstraints

        /// <summary>
        /// existuje již takový řádek?
        /// </summary>
        /// <param name="tableName">název tabulky</param>
        /// <param name="colNames">dodaná jména sloupců</param>
        /// <param name="values">dodané hodnoty</param>
        /// <returns>true if the row exists</returns>
        public
        bool Exist(string tableName, string[] colNames, object[] values) {
            // Public form: uses the table's index columns, this connection and no transaction.
            string[] oIndexColumnNames= db.Schema.GetIndexColumnNames(tableName);
            return exist(tableName, colNames, values, null, 
                            oIndexColumnNames, con);
        } //Exist
        
        /// <summary>
        /// existuje již takový řádek?
        /// </summary>
        /// <param name="tableName">název tabulky</param>
        /// <param name="colNames">dodaná jména sloupců</param>
        /// <param name="values">dodané hodnoty</param>
        /// <param name="trans">nějaká pěkná transakce</param>
        /// <param name="ixColumnNames">jména indexových sloupců dané tabulky</param>
        /// <param name="con">připojení k databázi</param>
        /// <returns>true pokud existuje (tabulky)</returns>
        public
        bool exist(string tableName, string[] colNames, object[] values, 
                   IDbTransaction trans, string[] ixColumnNames, 
                   IDbConnection con) {
            // Selects the key columns of the row whose keys equal the supplied values. The result
            // is the boolean from Sql.ExecuteRow, which also receives a column list over a scratch
            // array for the row's values. For example, keys [id] with id=7 give SELECT id FROM t
            // WHERE id=@id, with @id bound to 7.
            var oColumnList= new SqlColumnList(colNames, values);
            var oSql= new StringBuilder();
            oSql.Append("SELECT ");
            {
                var oSeparator= new Separator("",",");
                foreach(var colName in ixColumnNames) {
                    oSql.AppendFormat("{0}{1}",oSeparator,colName);
                }
            }
            oSql.AppendFormat(" FROM {0}",tableName);
            {
                var oSeparator= new Separator(" WHERE "," AND ");
                foreach(var colName in ixColumnNames) {
                    oSql.AppendFormat("{0}{1}=@{1}",oSeparator,colName);
                }
            }
            var oSqlStatement= oSql.ToString();
            var oSqlP= new SqlP[ixColumnNames.Length];
            for(int i= 0; i<ixColumnNames.Length; i++) {
                string colName= ixColumnNames[i];
                var oInputValue= oColumnList[colName];
                // Each key value is converted to the column's CLR type, so a string "7" can match
                // an integer key.
                var oColType= db.Schema.GetColumnType(tableName,colName);
                oSqlP[i]= new SqlP("@"+colName,
                                  db.Schema.GetColumnDataType(tableName,colName), 
                                  SchemaReader.ChangeType(oInputValue,oColType));
            }

            // The scratch array is dropped after the call; only the boolean is returned to the
            // caller.
            var oResult= new object[ixColumnNames.Length];
            var oTable= new SqlColumnList(ixColumnNames,oResult);
                              
            return Sql.ExecuteRow(con, trans, oSqlStatement, oSqlP, oTable);
        } // exist
        
        /// <summary>
        /// jeden řádek místních dat.
        /// </summary>
        /// <param name="tableName">název tabulky</param>
        /// <param name="columnNames">jména vrácených sloupců</param>
        /// <param name="values">dodané a vrácené hodnoty v sekvenci podle jmen</param>
        /// <returns>true if row exists</returns>
        public
        bool Get(string tableName, string[] columnNames, ref object[] values) {
            // Reads one row by its index columns into the values the caller passed. Nothing is
            // queried, and false is returned, unless more names are requested than the table has
            // key columns. For example, with key [id], columnNames [id] returns false, while [id,
            // name] runs the query.
            bool hasPublicKey;
            var oSqlColumnList= new SqlColumnList(columnNames, values);
            var oIndexColumnNames= db.Schema.GetIndexColumnNames(tableName);
            if(columnNames.Length>oIndexColumnNames.Length) {
                string[] oSelectedColumnNames;
                string[] oNotSelectedColumnNames;
                // SelectColumns splits the requested names into columns the table has and names it
                // does not have. The missing names are selected as NULL under their own names, so
                // the result still has a field for every requested name.
                db.Schema.SelectColumns(tableName, 
                                        oSqlColumnList, 
                                        out oSelectedColumnNames,
                                        out oNotSelectedColumnNames);
                var oSql= new StringBuilder();
                {
                    // The separator puts "SELECT " before the first column and a comma between the
                    // others.
                    var oSeparator= new Separator("SELECT ",",");
                    foreach(string columnName in oSelectedColumnNames) {
                        oSql.AppendFormat("{0}{1}",oSeparator, columnName);
                    }
                    foreach(string columnName in oNotSelectedColumnNames) {
                        oSql.AppendFormat("{0}null as {1}", oSeparator, columnName);
                    }
                    oSql.AppendFormat(" FROM {0}",tableName);
                }
                {
                    var oSeparator= new Separator(" WHERE "," AND ");
                    foreach(var columnName in oIndexColumnNames) {
                        oSql.AppendFormat("{0}{1}=@{1}", oSeparator, columnName);
                    }
                }
                var oSqlStatement= oSql.ToString();
                var oSqlP= new SqlP[oIndexColumnNames.Length];
                for(int i= 0; i<oSqlP.Length; i++) {
                    // Key parameters come from genColumSqlP, so a null key value is bound as null
                    // instead of being converted.
                    oSqlP[i]= genColumSqlP(tableName, oIndexColumnNames, oSqlColumnList, i);
                }
                // The row is read into the column list built over values; the boolean tells
                // whether a row was found.
                hasPublicKey= Sql.ExecuteRow(con, null, 
                                             oSqlStatement, 
                                             oSqlP,
                                             oSqlColumnList);
            } else {
                hasPublicKey= false;
            }
            return hasPublicKey;
        } //get

        /// <summary>
        /// pokud není, tak vlož interní tabulku.
        /// </summary>
        /// <param name="tableName">název tabulky</param>
        /// <param name="colNames">dodaná jména sloupců</param>
        /// <param name="values">dodané hodnoty</param>
        public
        void Insert(string tableName, string[] colNames, object[] values) {
            var oColumnList= new SqlColumnList(colNames, values);
            // The if guards the whole try statement, so an empty column list issues no statement
            // at all.
            if(colNames.Length>0) // INSERT nesmí být prázdný
            try {
                insert(tableName, oColumnList, null, con);
            } catch(DbException nex) {
                // Provider errors are handed to the dialect helper's
                // RaiseIfNotConcurencyException, and whether they propagate is decided there.
                db.Schema.Helper.RaiseIfNotConcurencyException(nex);
            }
        }// Insert

        /// <summary>
        /// Overload that passes null for index, so PerformSchemaQuery gets no reindexing request.
        /// </summary>
        public
        object[,] NextVFirst(string tableName, string[] colNames,
                             object[] values, long count) {
            return NextVFirst(tableName, colNames,
                              values, count,null);
        }
        /// <summary>
        /// natáhni řádky z místních dat (pouze interní sloupec). Jako první jsou ty s Int
        /// a pak s nedefinovaným (užitečné pro tabulky vícesložkové)
        /// </summary>
        /// <param name="tableName">název tabulky</param>
        /// <param name="colNames">dodaná jména sloupců</param>
        /// <param name="values">dodané hodnoty</param>
        /// <param name="count">kolik nejvýše?</param>
        /// <param name="index">mám přeindexovat načtené řádky?</param>
        public
        object[,] NextVFirst(string tableName, string[] colNames,
                             object[] values, long count, string[] index) {
            if(ssIntf.Enabled) Trace.WriteLine(String.Format("[{0}]|{1}|+NextVFirst|{2}",
                                                             ssIntf.DisplayName,
                                                             DateTime.Now.ToString("o"),
                                                             sessionId));               

            // Returns up to count rows as a matrix with one row per record and one column per
            // entry of colNames. PerformSchemaQuery sorts the positions of colNames into parent,
            // filter, variable and data columns. Parent and filter positions become WHERE
            // conditions and are copied unchanged from values into every output row; variable and
            // data positions are filled from the database.
            var oColumnList= new SqlColumnList(colNames, values);
            object[,] oResult;
            var oSqlQueries= db.Schema.PerformSchemaQuery(tableName,
                    colNames, index);
            // A table with no variable columns is rejected with an ArgumentException before any
            // SQL is built.
            if(oSqlQueries.VariableColumnLength == 0)
                throw new ArgumentException(
                                            String.Format("Tabulka {0} nemá primární klíč", tableName),
                                            "tableName");

            // očekávám, že tabulka je verzovaná
            var sql= new StringBuilder();
            sql.Append("SELECT ");
            // For each selected SQL column, in select order, sqlCols records its position in
            // colNames; this is how result fields are mapped back into the output matrix.
            List<int> sqlCols= new List<int>();
            // Where the row limit goes depends on the dialect: MSSQL gets TOP(@limit) after
            // SELECT, and SQLite gets LIMIT @limit at the end. Both bind the same @limit
            // parameter, and only these two dialects' SQL text references it.
            if(db.Schema.Helper.Dialect==SqlDialect.Mssql) sql.Append("TOP(@limit) ");
            {
                var oSeparator= new Separator(",");
                foreach(var vcols in oSqlQueries.VariableColumnNames) {
                    sql.AppendFormat("{0}{1}",oSeparator,vcols.Value);
                    sqlCols.Add(vcols.Key);
                }
                foreach(var vcols in oSqlQueries.DataColumnNames) {
                    sql.AppendFormat("{0}{1}",oSeparator,vcols.Value);
                    sqlCols.Add(vcols.Key);
                }
            }
            sql.AppendFormat(" FROM {0}",tableName);
            {
                var oSeparator= new Separator(" WHERE "," AND ");
                // The parameter name here comes from the name in the schema query, while
                // generateParams names its parameters after colNames at the same index, so the two
                // names must agree.
                foreach(var pc in oSqlQueries.ParentColumnNames) {
                    sql.AppendFormat("{0}{1}=@{1}",
                                     oSeparator, pc.Value);
                }
                foreach(var iqc in oSqlQueries.FilterColumnNames) {
                    sql.AppendFormat("{0}{1}=@{1}",
                                     oSeparator, iqc.Value);
                }
            }
            {
                var oSeparator= new Separator(" ORDER BY ",",");
                // Rows are sorted first by the schema's order columns with their directions, then
                // by every variable column ascending.
                foreach(var kv in oSqlQueries.OrderColumnNameAndDirections)
                    sql.AppendFormat("{0}{1} {2}",oSeparator,kv.Key,kv.Value);
                foreach(var vc in oSqlQueries.VariableColumnNames)
                    sql.AppendFormat("{0}{1} ASC",oSeparator, vc.Value);
                if(db.Schema.Helper.Dialect==SqlDialect.Sqlite) sql.Append(" LIMIT @limit");
            }
            var oSqlStatement= sql.ToString();
            // The parameter array holds the parents, then the filters, then @limit. For example,
            // one parent and two filters give four slots, with @limit in the last one.
            var oSqlP= new SqlP[oSqlQueries.ParentColumnLength+1+oSqlQueries.FilterColumnLength];
            int oSqlIndex= 0;
            foreach(var sqlP in generateParams(oSqlQueries.ParentColumns,colNames,values,tableName)) {
                oSqlP[oSqlIndex++]= sqlP;
            }
            foreach(var sqlP in generateParams(oSqlQueries.FilterColumns,colNames,values,tableName)) {
                oSqlP[oSqlIndex++]= sqlP;
            }
            // count is bound as Int64 on every dialect.
            oSqlP[oSqlIndex++]= new SqlP("@limit",DbType.Int64,count);
            var oRows= new Queue<object[]>();
            var oEnumerableRows= Sql.ExecuteTable(con, null, 
                                                 oSqlStatement, 
                                                 oSqlP);
            // All rows are buffered first because the size of the oRows array must be known
            // before it is allocated.
            foreach(object[] oRow in oEnumerableRows) oRows.Enqueue(oRow);
            // Positions of colNames that are neither selected nor a parent or filter column stay
            // null in every row.
            oResult= new object[oRows.Count,colNames.Length];
            int k= 0;
            foreach(var oRow in oRows) {
                // Parent and filter values are echoed from the input. For example, with colNames
                // [doc, ver, text], values [12, null, null], doc as a parent, ver as a variable
                // and text as a data column, the SQL selects ver,text WHERE doc=@doc, and the
                // result row (3, "a") becomes [12, 3, "a"].
                foreach(var sqlColumn in oSqlQueries.ParentColumns) {
                    oResult[k,sqlColumn]= values[sqlColumn];
                }
                foreach(var sqlColumn in oSqlQueries.FilterColumns) {
                    oResult[k,sqlColumn]= values[sqlColumn];
                }
                for(int j=0; j<sqlCols.Count; j++) {
                    // j indexes the SQL row in select order, and sqlCols[j] gives its target
                    // column in the output.
                    oResult[k, sqlCols[j]]= oRow[j];
                }
                k++;
            }
            if(ssIntf.Enabled) Trace.WriteLine(String.Format("[{0}]|{1}|-NextVFirst|{2}",
                                                             ssIntf.DisplayName,
                                                             DateTime.Now.ToString("o"),
                                                             sessionId));               
            return oResult; // [Object]
        } //NextVFirst
        
        /// <summary>
        /// dotaž se. nic více.
        /// </summary>
        /// <param name="sql">sql</param>
        /// <param name="sqlParams">parametry</param>
        /// <param name="paramValues">hodnoty parametrů</param>
        /// <returns>table of rows</returns>
        public
        object[,] Query(string sql, string[] sqlParams, object[] paramValues) {
            if(ssIntf.Enabled) Trace.WriteLine(String.Format("[{0}]|{1}|+Query|{2}",
                                                             ssIntf.DisplayName,
                                                             DateTime.Now.ToString("o"),
                                                             sessionId));               
            if(ssIntfData.Enabled) Trace.WriteLine(sql);
            if(ssIntfData.Enabled) Trace.WriteLine(String.Join("|", sqlParams));
            if(ssIntfData.Enabled) Trace.WriteLine(String.Join("|", Array.ConvertAll(paramValues,
                                                            o => String.Format("{0}", o))));
            
            object[,] result;
            var sqlResult= new Queue<object[]>();
            // Each spec is "name" or "name:DbTypeName". The type name is parsed into DbType
            // ignoring case and defaults to String; an unknown type name makes Enum.Parse throw.
            // For example, "@id:int32" with the value "42" becomes an Int32 parameter holding 42,
            // converted to the CLR type from DbType2Type. paramValues needs at least as many
            // entries as sqlParams.
            var sqlP= new SqlP[sqlParams.Length];
            for(int i=0; i<sqlP.Length; i++) {
                string p= sqlParams[i];
                // With more than one colon, only the first two parts are used.
                string[] nameAndType= p.Split(new [] {':'});
                string name= nameAndType[0];
                DbType dbType;
                if(nameAndType.Length>1) {
                    var typeName= nameAndType[1];
                    dbType= (DbType)Enum.Parse(typeof(DbType),typeName,true);
                } else {
                    dbType= DbType.String;
                }
                var clrType= SchemaReader.DbType2Type(dbType);
                var val= SchemaReader.ChangeType(paramValues[i],clrType);
                sqlP[i]= new SqlP(name, dbType, val);
            }
            // cols ends up as the length of the last row read, and a query with no rows gives a 0
            // by 0 matrix. Rows are buffered first because the matrix size must be known before it
            // is allocated.
            int cols= 0;
            foreach(object[] row in Sql.ExecuteTable(con, null, sql, sqlP)) {
                sqlResult.Enqueue(row);
                cols= row.Length;
            }
            result= new object[sqlResult.Count,cols];
            int j= 0;
            foreach(object[] row in sqlResult) {
                for(int i=0; i< row.Length; i++) result[j,i]= row[i];
                j++;
            }
            if(ssIntfData.Enabled) Trace.WriteLine(String.Format("rows:{0}|columns:{1}",result.GetLength(0),result.GetLength(1)));
            if(ssIntf.Enabled) Trace.WriteLine(String.Format("[{0}]|{1}|-Query|{2}",
                                                             ssIntf.DisplayName,
                                                             DateTime.Now.ToString("o"),
                                                             sessionId));               

            return result; // [Object]
        } // Query

        /// <summary>
        /// pokud neexistuje, přidá své otcovské tabulky, jinak updatuje své.
        /// </summary>
        /// <param name="tableName">název tabulky</param>
        /// <param name="colNames">dodaná jména sloupců</param>
        /// <param name="values">dodané hodnoty</param>
        public
        void Set(string tableName, string[] colNames, object[] values) {
            // Upserts one row in a serializable transaction. It first checks by index columns
            // whether the row exists. Then setIndex fills each parent table from GetParentTablesUp
            // with the key, which happens only on SQLite. Finally it updates or inserts the row
            // and commits.
            var oParentTableNames= db.Schema.GetParentTablesUp(tableName);
            var oColumnList= new SqlColumnList(colNames,values);
            using (IDbTransaction setTrans= con.BeginTransaction(IsolationLevel.Serializable)) {
                string[] oIndexColumnNames= db.Schema.GetIndexColumnNames(tableName);
                // Existence is checked inside the transaction, before any parent row is written,
                // so the later choice between update and insert rests on this one read.
                bool oExists= exist(tableName, colNames, values, setTrans, 
                                    oIndexColumnNames, con);
                // vložení indexových otců
                foreach(string parentTable in oParentTableNames) {
                    setIndex(parentTable, oColumnList, setTrans, con);
                }
                // With no columns supplied, only the parent step runs before the commit.
                if(colNames.Length>0) {
                    if(oExists) {
                        try {
                            // Update and insert errors go to the helper's
                            // RaiseIfNotConcurencyException; if the helper lets one pass, the code
                            // goes on to the commit.
                            update(tableName, oColumnList, setTrans, con);
                        } catch(DbException nex) {
                            db.Schema.Helper.RaiseIfNotConcurencyException(nex);
                        }                         
                    } else {
                        try {
                            insert(tableName, oColumnList, setTrans, con);
                        } catch(DbException nex) {
                            db.Schema.Helper.RaiseIfNotConcurencyException(nex);
                        } 
                    }                    
                }
                // Commit errors go through the same helper. Leaving the using block without a
                // successful Commit disposes the uncommitted transaction.
                try {
                    setTrans.Commit();
                } catch(DbException nex) {
                    db.Schema.Helper.RaiseIfNotConcurencyException(nex);
                }
            } // using - transaction
        } // Set
                    
        /// <summary>
        /// update místních dat
        /// </summary>
        /// <param name="tableName">jméno tabulky</param>
        /// <param name="colNames">dodaná jména sloupců</param>
        /// <param name="values">dodané hodnoty</param>
        public
        void Update(string tableName, string[] colNames, object[] values) {
            var oColumnList= new SqlColumnList(colNames, values);
            // As in Insert, the if covers the whole try statement, so an empty column list sends
            // nothing to the database.
            if(colNames.Length>0) // UPDATE nesmí být prázdný
            try {
                update(tableName, oColumnList, null, con);
            } catch(DbException nex) {
                db.Schema.Helper.RaiseIfNotConcurencyException(nex);
            } 
        }// Update

        /// <summary>
        /// natáhni sloupec s novou hodnotou
        /// </summary>
        /// <param name="tableName">jméno tabulky</param>
        /// <param name="indexColumnNames">jména primárního klíče</param>
        /// <param name="columnList">kolekce sloupců a dodaných hodnot</param>
        /// <param name="i">index sloupce</param>
        private
        SqlP genColumSqlP(string tableName, string[] indexColumnNames, 
                          SqlColumnList columnList, int i) {
            // Builds the parameter for the i-th name in indexColumnNames, taking its value from
            // columnList by name. A null value stays null; any other value is converted to the
            // column's CLR type, and a failed conversion is rethrown as an ArgumentException that
            // keeps the original as its inner exception.
            string oColumnName= indexColumnNames[i];
            DbType columnDataType= db.Schema.GetColumnDataType(tableName,oColumnName);
            var inputValue= columnList[oColumnName];
            Type columnDotnetType= db.Schema.GetColumnType(tableName,oColumnName);
            object paramValue;
            if(inputValue!=null) {
                try {
                    paramValue= SchemaReader.ChangeType(inputValue,columnDotnetType);
                } catch(Exception cce) {
                    string message= String.Format("Hodnotu {0} nebylo mozne prevest na typ {1}",
                                                  inputValue,
                                                  columnDotnetType.Name);
                    throw new ArgumentException(message,"inputValue", cce);
                }
            } else { // if no value provided by the user, return null
                paramValue= null;
            }
            return new SqlP("@"+oColumnName,columnDataType,paramValue);
        }

        /// <summary>
        /// Same conversion as genColumSqlP, but driven by positions into colNames and values. It is
        /// lazy, so conversion errors surface while the caller enumerates it; in NextVFirst that
        /// happens while the parameter array is filled, before any query runs.
        /// </summary>
        private
        IEnumerable<SqlP> generateParams(IEnumerable<int> columnIndexes, 
                                          string[] colNames, object[] values,
                                          string tableName) {
            foreach(int columnIndex in columnIndexes) {
                string indexColumnName= colNames[columnIndex];
                object inputValue= values[columnIndex];
                DbType columnDataType= db.Schema.GetColumnDataType(tableName,indexColumnName);
                Type columnDotnetType= db.Schema.GetColumnType(tableName,indexColumnName);
                object paramValue;
                if(inputValue!=null) {
                    try {
                        paramValue= SchemaReader.ChangeType(inputValue, columnDotnetType);
                    } catch(Exception cce) {
                        string message= String.Format("Hodnotu {0} nebylo mozne prevest na typ {1}",
                                                      inputValue,
                                                      columnDotnetType.Name);
                        throw new ArgumentException(message,"inputValue", cce);
                    }
                } else { // if no value provided by the user, return null
                    paramValue= null;
                }
                yield return new SqlP("@"+indexColumnName,columnDataType,paramValue);
            }
        } //generateParams

        /// <summary>
        /// procedura pro vkládání do vnitřních tabulek
        /// </summary>
        /// <param name="tableName">název tabulky</param>
        /// <param name="columnList">kolekce sloupců a dodaných hodnot</param>
        /// <param name="setTrans">nějaká pěkná transakce</param>
        /// <param name="con">nějaké pěkné připojení</param>
        private
        void insert(string tableName, SqlColumnList columnList, 
                    IDbTransaction setTrans, IDbConnection con) {
            // Builds INSERT INTO t (a, b) VALUES (@a, @b) over every supplied column, in the
            // column list's order, and binds each converted value. Unlike genColumSqlP, a null
            // value is passed to ChangeType like any other value.
            string[] colNames= columnList.Names;
            var oSql= new StringBuilder();
            oSql.AppendFormat("INSERT INTO {0} (", tableName);
            {
                var oSeparator= new Separator(", ");
                foreach(string colName in colNames) {
                    oSql.AppendFormat("{0}{1}",oSeparator,colName);
                }
            }
            oSql.Append(") VALUES (");
            {
                var oSeparator= new Separator(", ");
                foreach(string colName in colNames) {
                    oSql.AppendFormat("{0}@{1}",oSeparator,colName);
                }
            }
            oSql.Append(")");
            var oSqlStatement= oSql.ToString();
            var oSqlP= new SqlP[colNames.Length];
            for(int i= 0; i<oSqlP.Length; i++) {
                string colName= colNames[i];
                var columnDataType= db.Schema.GetColumnDataType(tableName, colName);
                var oInputValue= columnList[colName];
                var oColumnType= db.Schema.GetColumnType(tableName, colName);
                var paramValue= SchemaReader.ChangeType(oInputValue, oColumnType);
                oSqlP[i]= new SqlP("@"+colName,columnDataType,paramValue);
            }
            Sql.ExecuteNonQuery(con, setTrans, oSqlStatement, oSqlP);
        } // insert


        /// <summary>
        /// nastaví dané indexové hodnoty rodičovských tabulek (a jejich rodičů)
        /// </summary>
        /// <param name="parentTableName">tabulka indexových hodnot</param>
        /// <param name="columnList">co nastavit (a jeho otce, selekcí jimi danou)</param>
        /// <param name="setTrans">současná transakce</param>
        /// <param name="con">připojení</param>
        private
        void setIndex(string parentTableName, SqlColumnList columnList,
                      IDbTransaction setTrans, IDbConnection con) {
            // Parent tables with no key columns are skipped, as there is nothing to insert.
            // INSERT OR IGNORE is SQLite's statement, so only SQLite databases fill parents here.
            string[] oIndexColumnNames= db.Schema.GetIndexColumnNames(parentTableName);
            // INSERT OR IGNORE leaves an existing parent key row untouched, so running it for a
            // key the parent already has changes nothing.
            if(oIndexColumnNames.Length>0 && 
               db.Schema.Helper.Dialect==SqlDialect.Sqlite) { 
                var oSql= new StringBuilder();
                oSql.AppendFormat("INSERT OR IGNORE INTO {0} (", parentTableName);
                {
                    var oSeparator= new Separator(", ");
                    foreach(string colName in oIndexColumnNames) {
                        oSql.AppendFormat("{0}{1}",oSeparator,colName);
                    }
                }
                oSql.Append(") VALUES (");
                {
                    var oSeparator= new Separator(", ");
                    foreach(string colName in oIndexColumnNames) {
                        oSql.AppendFormat("{0}@{1}",oSeparator,colName);
                    }
                }
                oSql.Append(")");
                var oSqlStatement= oSql.ToString();
                var oSqlP= new SqlP[oIndexColumnNames.Length];
                for(int i= 0; i<oSqlP.Length; i++) {
                    // Parent key values are taken by name from the child's column list, so the
                    // child's column names must include the parent's key column names.
                    oSqlP[i]= genColumSqlP(parentTableName, oIndexColumnNames, 
                                           columnList, i);
                }
                Sql.ExecuteNonQuery(con, setTrans, oSqlStatement, oSqlP);
            }
        } // setIndex

        /// <summary>
        ///  procedura pro aktualizaci interních tabulek
        /// </summary>
        /// <param name="tableName">název tabulky</param>
        /// <param name="columnList">kolekce sloupců a dodaných hodnot</param>
        /// <param name="setTrans">současná transakce</param>
        /// <param name="con">připojení</param>
        private
        void update(string tableName, SqlColumnList columnList, 
                    IDbTransaction setTrans, IDbConnection con) {
            string[] oSelectedColumnNames;
            string[] oNotSelectedColumnNames;
            // Throws if any supplied name is not a column of the table, before any SQL is built.
            db.Schema.SelectColumns(tableName, columnList, 
                                    out oSelectedColumnNames,
                                    out oNotSelectedColumnNames);
            if(oNotSelectedColumnNames.Length>0) throw new ArgumentException(
                                                                             "Pokus o zápis do neznámého sloupce");
            if(oSelectedColumnNames.Length>0) { // jinak UPDATE nezadělá
            // SET lists the selected columns and WHERE matches all index columns. For example, key
            // [id], supplied names [id, name] and selected columns [name] give UPDATE t SET
            // name=@name WHERE id=@id, with both @name and @id bound.
            string[] indexColumnNames= db.Schema.GetIndexColumnNames(tableName);
            var oSql= new StringBuilder();
            oSql.AppendFormat("UPDATE {0} SET ", tableName);
            {
                var sep= new Separator(", ");
                foreach(string columnName in oSelectedColumnNames) {
                    oSql.AppendFormat("{0}{1}=@{1}",sep, columnName);
                }
            }
            // A table without index columns gets no WHERE clause, so the statement applies to
            // every row of the table.
            if(indexColumnNames.Length>0) {
                var sep= new Separator(" AND ");
                oSql.Append(" WHERE ");
                foreach(string columnName in indexColumnNames) {
                    oSql.AppendFormat("{0}{1}=@{1}",sep, columnName);
                }
            }
            // Parameters are built for every supplied name, not just the SET columns; this is how
            // the key values reach the WHERE clause.
            string[] selectedColumnNames= columnList.Names;
            var oSqlStatement= oSql.ToString();
            var oSqlP= new SqlP[selectedColumnNames.Length];
            for(int i= 0; i<oSqlP.Length; i++) {
                string columnName= selectedColumnNames[i];
                var oInputValue= columnList[columnName];
                var oColumnType= db.Schema.GetColumnType(tableName, columnName);
                var paramValue= SchemaReader.ChangeType(oInputValue, oColumnType);
                oSqlP[i]= new SqlP("@"+columnName, 
                                  db.Schema.GetColumnDataType(tableName,columnName), 
                                  paramValue);
            }
            Sql.ExecuteNonQuery(con, setTrans, oSqlStatement, oSqlP);
        }  // if cols selected  
        } //update

    } // SqlDatabaseConnection
    
    /// <summary>
    /// Kvůli cachování
    /// </summary>
    [Serializable]
    public
    class ColumnInfo{
        
        /// <summary>
        /// Names are stored lower-cased with the invariant culture, so "Orders"/"Id" and
        /// "orders"/"ID" end up equal under Equals and produce the same hash.
        /// </summary>
        public readonly string ColumnName;
        public readonly DbType DataType;
        public readonly string TableName;

        /// <summary>
        /// Throws NullReferenceException if either name is null, because ToLowerInvariant is called
        /// on it.
        /// </summary>
        public ColumnInfo(string tableName, string columnName, DbType dataType) {
            TableName= tableName.ToLowerInvariant();
            ColumnName= columnName.ToLowerInvariant();
            DataType= dataType;
        } // ctor

        #region Object overrides

        public
        override bool Equals(object obj) {
            // Reference equality is checked first through base.Equals. Otherwise another
            // ColumnInfo is equal when its table, column and DataType all match; any object that
            // is not a ColumnInfo is unequal.
            ColumnInfo ci= obj as ColumnInfo;
            bool result= base.Equals(obj);
            if(!result && ci!=null) {
                result= TableName.Equals(ci.TableName);
                if(result) {
                    result= ColumnName.Equals(ci.ColumnName);
                    if(result) {
                        result= DataType.Equals(ci.DataType);
                    }
                }
            }
            return result;
        } // Equals

        public
        override int GetHashCode() {
            // Only the column name is hashed. Equal objects always share a column name, so they
            // hash alike, while same-named columns of different tables share a hash.
            return ColumnName.GetHashCode();
        } // GetHashCode

        public
        override string ToString() {
            // For example, a column id of type Int32 in table orders prints as "orders|id|Int32".
            return String.Format("{0}|{1}|{2}",TableName,ColumnName,DataType);
        } // ToString

        #endregion // Object overrides

    }
}
