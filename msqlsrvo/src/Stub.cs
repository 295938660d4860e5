/*
 * Exposes an ISqlServer through a single remoting entry point, NetDo, which reads an operation
 * name from its arguments, casts the remaining ref arguments to the types that operation expects
 * and forwards the call. Every database name passes through mapDbName first, so a stub built with
 * a target database and type redirects two-part names onto that target, while the one-argument
 * constructor leaves names untouched. Operations that fill a row write the array back into v5, and
 * operations with no result return null. NetXecute and unrecognised operation names both end in an
 * ArgumentException.
 */
using System;

[assembly:System.Reflection.AssemblyVersionAttribute(@"1.1.1.114")]


namespace MSQL {
   
    using  MSQL.Interface;
    
    // Zástupné rozhraní pro remoting
    public class Stub: IRemotingContract {
        /// <summary>
        /// Target database and type that mapDbName maps incoming names onto. Mapping is active only when
        /// both are non-null.
        /// </summary>
        private String database;
        private String dbType;
        /// <summary>
        /// Every operation dispatched by NetDo is forwarded to this instance.
        /// </summary>
        private ISqlServer server;
	
        /// <summary>
        /// Without a database or type, mapDbName returns every name unchanged.
        /// </summary>
        public Stub(ISqlServer server): this(server, null, null) {
        }
	
        /// <summary>
        /// Leaving either database or dbType null turns name mapping off, because mapDbName needs
        /// both.
        /// </summary>
        public Stub(ISqlServer server, String database, String dbType) {
            this.server = server;
	    this.database = database;
            this.dbType = dbType;
        }

   
	/// <summary>
	/// Every operation takes its database name from v2, which mapDbName rewrites before the call;
	/// further arguments come from v3 to v7, and v8 to v16 are never read.
	/// </summary>
	public Object NetDo(string routine, ref object v1, ref object v2, ref object v3, ref object v4, ref object v5, ref object v6, ref object v7, ref object v8, ref object v9, ref object v10, ref object v11, ref object v12, ref object v13, ref object v14, ref object v15, ref object v16) {

            Object ret = null;
            object[] values;

	    // The operation is chosen by the string in v1, not by the routine parameter, so callers
	    // put the name in v1 and start their arguments at v2. A non-string v1 throws
	    // InvalidCastException, and a null v1 falls to default.
	    switch ((string) v1) {
	    
	    // ISqlServer
	    
	    case "ISqlServer.Mount":
		server.Mount(mapDbName((string) v2));
		break;
		
	    case "ISqlServer.Touch":
		server.Mount(mapDbName((string) v2));
		break;
		
	    case "ISqlServer.Unmount":
		server.Unmount(mapDbName((string) v2));
		break;
		
	    // ISqlContract

            case "ISqlServer.PrevFirst":
                // The ref overload may replace the array, so it goes through a typed local and is
                // copied back into v5; a cast expression cannot be passed by ref, and without the
                // copy-back the caller would keep the old array.
                values = (object[]) v5;
                ret = server.PrevFirst(mapDbName((string) v2), (string) v3, (string[]) v4, ref values);
                v5 = values;
                break;

            case "ISqlServer.Exist":
                ret = server.Exist(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5);
                break;

            case "ISqlServer.NextVFirst":
		// A null v7 selects the overload without the trailing string[] argument; any other value
		// must be a string array. v6 must hold a boxed Int64 exactly, since unboxing a boxed int
		// throws InvalidCastException.
		if (v7 == null)	{
		    ret = server.NextVFirst(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5, (Int64) v6);
                    break;
		}
		ret = server.NextVFirst(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5, (Int64) v6, (string[]) v7);
                break;

 	    case "ISqlServer.NextV":
		// Same v7 and v6 rules as NextVFirst.
		if (v7 == null)	{
                    ret = server.NextV(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5, (Int64) v6);
                    break;
	        }
                    
		ret = server.NextV(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5, (Int64) v6, (string[]) v7);
                break;
		
 	    case "ISqlServer.PrevVFirst":
		if (v7 == null) {
                    ret = server.PrevVFirst(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5, (Int64) v6);
                    break;
		}
		ret = server.PrevVFirst(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5, (Int64) v6, (string[]) v7);
                break;
            
	    case "ISqlServer.PrevV":
		if (v7 == null)	{
                    ret = server.PrevV(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5, (Int64) v6);
                    break;
		}
		ret = server.PrevV(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5, (Int64) v6, (string[]) v7);
                break;
		
	    case "ISqlServer.Prev":
                values = (object[]) v5;
                ret = server.Prev(mapDbName((string) v2), (string) v3, (string[]) v4, ref values);
                v5 = values;
                break;
            
	    case "ISqlServer.Get":
                values = (object[]) v5;
                ret = server.Get(mapDbName((string) v2), (string) v3, (string[]) v4, ref values);
                v5 = values;
                break;
            
	    case "ISqlServer.NextFirst":
                values = (object[]) v5;
                ret = server.NextFirst(mapDbName((string) v2), (string) v3, (string[]) v4, ref values);
                v5 = values;
                break;
            
	    case "ISqlServer.Delete":
                server.Delete(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5);
                // Operations with no result leave ret null, so the caller always receives null.
                ret = null;
                break;
            
	    case "ISqlServer.DeleteAll":
                server.DeleteAll(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5);
                ret = null;
                break;
            
	   case "ISqlServer.Query":
                ret = server.Query(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5);
                break;
            
	    case "ISqlServer.Set":
                server.Set(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5);
                ret = null;
                break;

	    case "ISqlServer.Update":
                server.Update(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5);
                ret = null;
                break;
            
	    case "ISqlServer.Insert":
                server.Insert(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5);
                ret = null;
                break;
            
	    case "ISqlServer.Next":
                values = (object[]) v5;
                ret = server.Next(mapDbName((string) v2), (string) v3, (string[]) v4, ref values);
                v5 = values;
                break;
            
	    case "ISqlServer.ExistAny":
                ret = server.ExistAny(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5);
                break;
            
	    case "ISqlServer.GetUserVersion":
                ret = server.GetUserVersion(mapDbName((string) v2));
                break;
            
	    case "ISqlServer.GetColumnNames":
                ret = server.GetColumnNames(mapDbName((string) v2), (string) v3);
                break;
            
	    case "ISqlServer.GetTableNames":
                ret = server.GetTableNames(mapDbName((string) v2));
                break;
            
	    case "ISqlServer.AlterTable":
                server.AlterTable(mapDbName((string) v2), (string) v3, (string) v4);
                ret = null;
                break;
            
	    case "ISqlServer.CreateDatabase":
                server.CreateDatabase(mapDbName((string) v2), (string) v3);
                ret = null;
                break;
            
	    case "ISqlServer.CreateTable":
		server.CreateTable(mapDbName((string) v2), (string) v3, (string) v4);
                ret = null;
                break;

	    case "ISqlServer.DropDatabase":
                server.DropDatabase(mapDbName((string) v2));
                ret = null;
                break;
            
	    case "ISqlServer.DropTable":
                server.DropTable(mapDbName((string) v2), (string) v3);
                ret = null;
                break;
            
	    case "ISqlServer.InsertRaw":
                server.Insert(mapDbName((string) v2), (string) v3, (string[]) v4, (object[]) v5);
                ret = null;
                break;
            
	    case "ISqlServer.EnforceConstraints":
                server.EnforceConstraints(mapDbName((string) v2), (string) v3);
                ret = null;
                break;
            
	    default:
		// Reached for unknown names and for a null v1; the exception names v1 as the offending
		// parameter.
		throw new ArgumentException("Neznámá funkce", "v1");
	    }
        
            return ret;
        }
	
	
	/// <summary>
	/// Every command is rejected; callers reach the server only through NetDo.
	/// </summary>
	public string NetXecute(string command) {
		throw new ArgumentException("Nepodporovaný Xecute command.", "command");
	}
	
	/// <summary>
	/// When both targets are set, a name with exactly one dot is rebuilt around its first part:
	/// with database "main" and dbType "sqlite", "orders.x" becomes "main.orders.sqlite" and the
	/// second part is dropped. Names with no dot or several dots, and any name while mapping is
	/// off, come back unchanged; a null name with mapping on throws NullReferenceException from
	/// Split.
	/// </summary>
	private string mapDbName(string originalDbName)
	{
		if ((database != null) && (dbType != null))
		{
		    string[] nameParts = originalDbName.Split(new char[] { '.' });
		    if (nameParts.Length == 2) return String.Format("{0}.{1}.{2}", database, nameParts[0], dbType);
		}
		
		return originalDbName;
	}
    }
}
