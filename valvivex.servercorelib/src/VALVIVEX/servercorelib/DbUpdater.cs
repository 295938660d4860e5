/*
 * Prepares a PostgreSQL database for one schema, then applies schema changes to it inside a single
 * transaction. The constructor first connects as the configured superuser. Over that connection it
 * creates the login role named after the schema, creates the schema or reassigns its owner, and
 * installs extensions. It then reconnects as that role, creates the manifest table and opens the
 * transaction that ApplyChange, GetSchemaVersion and Commit share through con and trans. Commit
 * records the version in manifest before committing, and Dispose releases transaction and
 * connection, so the call order is construct, apply changes, Commit, Dispose.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Npgsql;

namespace valvivex.servercorelib
{
	internal class DbUpdater : IDisposable
	{
		/// <summary>
		/// Placeholders are {0} user, {1} password, {2} port and {3} database; the host is always
		/// the loopback address, and the same template serves both the superuser connection and the
		/// schema role's connection.
		/// </summary>
		private const string CONNECTION_STRING_TEMPLATE = "Server=127.0.0.1;Port={2};Database={3};User ID={0};Password={1};Encoding=UTF8;Enlist=false;CommandTimeout=180;Pooling=True;MaxPoolSize=20";

		/// <summary>
		/// The default value "1" turns the switch on when no configuration sets it, so every
		/// Logger.WriteToLog call using it traces unless it is switched off.
		/// </summary>
		private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(DbUpdater).Name.ToLowerInvariant(), String.Format("Protokoluje rozhraní {0}", typeof(DbUpdater)), "1");
		private NpgsqlConnection con { get; set; }

		/// <summary>
		/// The single update transaction, begun at the end of the constructor; while it is still
		/// null, ApplyChange runs commands without any transaction.
		/// </summary>
		private NpgsqlTransaction trans;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public DbUpdater(string posgresDb, string schema, valvivex.lib.IValvivexServerConfig2 valvivexServerConfig)
		{
			Logger.WriteToLog(ssIntf, "+DbUpdater", posgresDb, schema);
			try
			{
				string connectionStringsTmp = String.Format(CONNECTION_STRING_TEMPLATE, valvivexServerConfig.GetPostgresSuperUserName(), valvivexServerConfig.GetPostgresSuperUserPassword(), valvivexServerConfig.ResolvePostgressPort(), posgresDb);
				Logger.WriteToLog(ssIntf, "DbUpdater", "ConnectionString", HidePassword(connectionStringsTmp));

				// The superuser connection lives only for this setup block; only the role
				// connection opened below is kept in con.
				using (var conValvivex = new NpgsqlConnection(connectionStringsTmp))
				{
					conValvivex.Open();
					// The role must exist first, because CreateSchema names it as owner and
					// ChangeSchemaOwner assigns it.
					bool roleExists = this.IsRoleCreated(schema, conValvivex);
					if (!roleExists)
					{
						this.CreateRole(schema, conValvivex);
					}

					SchemaStatus schemaStatus = this.InspectSchemaStatus(schema, conValvivex);
					// SchemaStatus.OK needs no action, so it has no case.
					switch (schemaStatus)
					{
						case SchemaStatus.Missing:
							this.CreateSchema(schema, conValvivex);
							break;
						case SchemaStatus.WrongOwner:
							this.ChangeSchemaOwner(schema, conValvivex);
							break;
					}

					this.EnableExtensions(conValvivex);
				}

				// Logs in as the role CreateRole made, whose user name and password are both the
				// schema string.
				var cstr = String.Format(CONNECTION_STRING_TEMPLATE, schema, schema, valvivexServerConfig.ResolvePostgressPort(), posgresDb);
				Logger.WriteToLog(ssIntf, "DbUpdater", "NpgsqlConnection", cstr);

				var conUpdt = new NpgsqlConnection(cstr);
				try
				{
					Logger.WriteToLog(ssIntf, "DbUpdater", "ClearPool");
					// ClearPool drops pooled physical connections for this connection string, so
					// the Open below starts a new one.
					NpgsqlConnection.ClearPool(conUpdt);
					Logger.WriteToLog(ssIntf, "DbUpdater", "BeforeOpen", cstr);
					conUpdt.Open();
					Logger.WriteToLog(ssIntf, "DbUpdater", "BeforeCreateManifest");
					// Runs before BeginTransaction, so with trans still null the manifest table is
					// committed on its own and survives a later rollback of the changes.
					this.CreateManifest(conUpdt);
					Logger.WriteToLog(ssIntf, "DbUpdater", "AfterCreateManifest");
				}
				catch
				{
					// con is not assigned yet, so this is the only cleanup of conUpdt when Open or
					// CreateManifest fails.
					conUpdt.Close();
					conUpdt.Dispose();
					throw;
				}
				this.con = conUpdt;
				this.trans = conUpdt.BeginTransaction();
			}
			catch (Exception exc)
			{
				Logger.WriteToLog(ssIntf, "*DbUpdater", "EXCEPTION", posgresDb, schema, valvivexServerConfig);
				Logger.WriteToLog(ssIntf, "DbUpdater", exc);
				// con is assigned only after CreateManifest succeeds, so this cleanup takes effect
				// when BeginTransaction throws.
				if (this.con != null)
				{
					this.con.Close();
					this.con.Dispose();
				}

				throw;
			}
		}


		public void Dispose()
		{
			// Disposing a transaction that was never committed rolls it back, so changes applied
			// without Commit are discarded.
			this.trans.Dispose();
			this.con.Close();
			this.con.Dispose();
			Logger.WriteToLog(ssIntf, "-DbUpdater", "Dispose");
		}

		internal void ApplyChange(string command, NpgsqlConnection sqlCon)
		{
			Logger.WriteToLog(ssIntf, "+ApplyChange", command, sqlCon);
			int result = 0;
			try
			{
				NpgsqlConnection.ClearPool(sqlCon);
				using (var cmd = sqlCon.CreateCommand())
				{
					// During construction trans is still null, so role, schema and manifest
					// statements take effect immediately; after construction every command joins
					// the update transaction.
					cmd.Transaction = this.trans;
					cmd.CommandText = command;
					Logger.WriteToLog(ssIntf, "ApplyChange", "CommandText", sqlCon.Database, cmd.CommandText);
					// result is the affected-row count and is only traced.
					result = cmd.ExecuteNonQuery();
				}
			}
			catch (Exception exc)
			{
				Logger.WriteToLog(ssIntf, "ApplyChange", exc);
				throw;
			}
			Logger.WriteToLog(ssIntf, "-ApplyChange", result);
		}

		internal void ApplyChange(string command)
		{
			Logger.WriteToLog(ssIntf, "+ApplyChange", command);
			try
			{
				// Goes through the two-argument overload on con so the command joins trans; a
				// failure is logged there and again here.
				this.ApplyChange(command, this.con);
			}
			catch (Exception exc)
			{
				Logger.WriteToLog(ssIntf, "ApplyChange", exc);

				throw;
			}
			Logger.WriteToLog(ssIntf, "-ApplyChange");
		}

		internal void Commit(int schemaVersion)
		{
			Logger.WriteToLog(ssIntf, "+Commit", schemaVersion);
			try
			{
				// property is the manifest primary key, so there is at most one schemaVersion row,
				// and this check picks UPDATE or INSERT. Example: Commit(7) on a fresh database
				// finds no row, inserts 7, then commits it together with every change applied
				// since the constructor.
				if (this.ExistSchemaVersion(schemaVersion))
				{
					this.UpdateSchemaVersion(schemaVersion);
				}
				else
				{
					this.InsertSchemaVersion(schemaVersion);
				}
				// If any step before this throws, trans stays uncommitted and Dispose rolls it
				// back.
				this.trans.Commit();
			}
			catch (Exception exc)
			{
				Logger.WriteToLog(ssIntf, "*Commit", "EXCEPTION", schemaVersion, this.con.Database);
				Logger.WriteToLog(ssIntf, "Commit", exc);
				throw;
			}
			Logger.WriteToLog(ssIntf, "-Commit");
		}

		internal int GetSchemaVersion()
		{
			Logger.WriteToLog(ssIntf, "+GetSchemaVersion");
			int schemaVersion;
			try
			{
				using (var cmd = this.con.CreateCommand())
				{
					cmd.Transaction = this.trans;
					cmd.CommandText = "SELECT value FROM manifest WHERE property='schemaVersion'";

					Logger.WriteToLog(ssIntf, "GetSchemaVersion", "CommandText", this.con.Database, cmd.CommandText);
					// ExecuteScalar gives null when no row matches, so a manifest without a
					// schemaVersion row reports -1; a stored text value '12' converts to 12.
					var result = cmd.ExecuteScalar();
					schemaVersion = result == null ? -1 : Convert.ToInt32(result);
				}
			}
			catch (Exception exc)
			{
				Logger.WriteToLog(ssIntf, "GetSchemaVersion", exc);
				throw;
			}
			Logger.WriteToLog(ssIntf, "+GetSchemaVersion", schemaVersion);
			return schemaVersion;
		}




		private void ChangeSchemaOwner(string schema, NpgsqlConnection conValvivex)
		{
			Logger.WriteToLog(ssIntf, "+ChangeSchemaOwner", schema, conValvivex.Database);
			try
			{
				// The lower-cased, quoted name serves as both the schema and its new owner role.
				var schemaName = QuoteIdentifier(schema.ToLowerInvariant());
				this.ApplyChange($"ALTER SCHEMA {schemaName} OWNER TO {schemaName}", conValvivex);
			}
			catch (Exception exc)
			{
				Logger.WriteToLog(ssIntf, "*ChangeSchemaOwner", "EXCEPTION", schema, conValvivex.Database);
				Logger.WriteToLog(ssIntf, "ChangeSchemaOwner", exc);
				throw;
			}
			Logger.WriteToLog(ssIntf, "-ChangeSchemaOwner");
		}

		/// <summary>
		/// Vytvoření uživatele v Postgressu. (ekvivalent DB v MS SQL)
		/// </summary>
		private void CreateRole(string schema, NpgsqlConnection conValvivex)
		{
			Logger.WriteToLog(ssIntf, "+CreateRole", schema, conValvivex.Database);
			try
			{
				// QuoteIdentifier keeps the name's case and the password literal doubles single
				// quotes; the password equals the schema string, which the constructor's role
				// connection string relies on.
				var loginName = QuoteIdentifier(schema);
				this.ApplyChange($"CREATE ROLE {loginName} LOGIN PASSWORD '{schema.Replace("'", "''")}' NOINHERIT VALID UNTIL 'infinity';", conValvivex);
			}
			catch (Exception exc)
			{
				Logger.WriteToLog(ssIntf, "*CreateRole", "EXCEPTION", schema, conValvivex.Database);
				Logger.WriteToLog(ssIntf, "CreateRole", exc);
				throw;
			}
			Logger.WriteToLog(ssIntf, "-CreateRole");
		}

		private void CreateSchema(string schema, NpgsqlConnection conValvivex)
		{
			// Lower-cased before quoting; InspectSchemaStatus looks up the same lower-case name,
			// and the owner is the role exactly as CreateRole named it.
			var schemaName = schema.ToLowerInvariant();
			Logger.WriteToLog(ssIntf, "+CreateSchema", schema, conValvivex);
			try
			{
				this.ApplyChange($"CREATE SCHEMA {QuoteIdentifier(schemaName)} AUTHORIZATION {QuoteIdentifier(schema)}", conValvivex);
			}
			catch (Exception exc)
			{
				Logger.WriteToLog(ssIntf, "*CreateSchema", "EXCEPTION", schema, conValvivex.Database);
				Logger.WriteToLog(ssIntf, "CreateSchema", exc);

				throw;
			}
			Logger.WriteToLog(ssIntf, "-CreateSchema");
		}

		private SchemaStatus InspectSchemaStatus(string schema, NpgsqlConnection conValvivex)
		{
			Logger.WriteToLog(ssIntf, "+InspectSchemaStatus", schema, conValvivex.Database);
			// check
			SchemaStatus result;
			using (var cmd = conValvivex.CreateCommand())
			{
				// Example: schema "Shop" looks up schema_name 'shop'; owner 'postgres' gives
				// WrongOwner, owner 'shop' or 'Shop' gives OK, and no row gives Missing.
				cmd.CommandText = "SELECT schema_owner FROM information_schema.schemata WHERE schema_name=@schema";
				cmd.Parameters.AddWithValue("@schema", schema.ToLowerInvariant());

				var exeResult = cmd.ExecuteScalar();
				result = exeResult == null || DBNull.Value.Equals(exeResult) ?
					SchemaStatus.Missing : (
					!String.Equals(schema, exeResult.ToString(), StringComparison.OrdinalIgnoreCase) ? SchemaStatus.WrongOwner : SchemaStatus.OK
				);
			}
			Logger.WriteToLog(ssIntf, "-InspectSchemaStatus", result);
			return result;
		}

		private bool IsRoleCreated(string schema, NpgsqlConnection conValvivex)
		{
			Logger.WriteToLog(ssIntf, "+IsRoleCreated", schema, conValvivex.Database);
			// check
			bool result;
			using (var cmd = conValvivex.CreateCommand())
			{
				// Compares usename exactly as passed, without lower-casing, matching the case that
				// CreateRole's quoted name keeps.
				cmd.CommandText = "SELECT COUNT(*) FROM pg_catalog.pg_user WHERE usename = @schema";
				cmd.Parameters.AddWithValue("@schema", schema);

				var exeResult = cmd.ExecuteScalar();
				result = Convert.ToInt64(exeResult) > 0;
			}
			Logger.WriteToLog(ssIntf, "-IsRoleCreated", result);
			return result;
		}

		private void CreateManifest(NpgsqlConnection conValvivex)
		{
			Logger.WriteToLog(ssIntf, "+CreateManifest", conValvivex.Database);
			// IF NOT EXISTS makes repeated construction harmless, and the primary key on property
			// allows one value per property.
			this.ApplyChange("CREATE TABLE IF NOT EXISTS manifest (property name PRIMARY KEY, value text) WITH (OIDS = FALSE)", conValvivex);
			Logger.WriteToLog(ssIntf, "-CreateManifest");

		}

		private void EnableExtensions(NpgsqlConnection conValvivex)
		{
			Logger.WriteToLog(ssIntf, "+EnableExtension", conValvivex.Database);
			string[] extList = new string[] {
				"adminpack",
				"btree_gin",
				"btree_gist",
				"chkpass",
				"citext",
				"cube",
				"dblink",
				"dict_int",
				"dict_xsyn",
				"earthdistance",
				"file_fdw",
				"fuzzystrmatch",
				"intagg",
				"intarray",
				"isn",
				"lo",
				"ltree",
				"pageinspect",
				"pg_buffercache",
				"pgcrypto",
				"pg_freespacemap",
				"pgrowlocks",
				"pg_stat_statements",
				"pgstattuple",
				"pg_trgm",
				"seg",
				"sslinfo",
				"tablefunc",
				"unaccent",
				"uuid-ossp",
				"xml2"
			};
			NpgsqlConnection.ClearPool(conValvivex);
			foreach (var ext in extList)
			{
				using (var cmd = conValvivex.CreateCommand())
				{
					// Names are double-quoted because entries such as uuid-ossp contain a hyphen.
					// IF NOT EXISTS skips installed ones, but an extension the server cannot
					// create throws and aborts the constructor. These commands bypass ApplyChange,
					// so they run outside any transaction and are not traced one by one.
					cmd.CommandText = $"CREATE EXTENSION IF NOT EXISTS \"{ext}\";";
					cmd.ExecuteNonQuery();
				}
			}
			Logger.WriteToLog(ssIntf, "-EnableExtensions");
		}

		private bool ExistSchemaVersion(int schemaVersion)
		{
			using (var cmd = this.con.CreateCommand())
			{
				cmd.Transaction = this.trans;
				// The count only tells whether a schemaVersion row exists, whatever its value.
				cmd.CommandText = "SELECT COUNT(*) FROM  manifest WHERE property='schemaVersion'";
				cmd.Parameters.AddWithValue("@version", schemaVersion);

				var result = cmd.ExecuteScalar();
				var exists = Convert.ToInt64(result) > 0;
				return exists;
			}
		}

		private void InsertSchemaVersion(int schemaVersion)
		{
			Logger.WriteToLog(ssIntf, "+InsertSchemaVersion", schemaVersion, this.con.Database);
			// schemaVersion is an int, so interpolating it cannot break the statement text.
			this.ApplyChange($"INSERT INTO manifest (value,property) VALUES ({schemaVersion},'schemaVersion')");
			Logger.WriteToLog(ssIntf, "-InsertSchemaVersion");
		}

		private void UpdateSchemaVersion(int schemaVersion)
		{
			Logger.WriteToLog(ssIntf, "+UpdateSchemaVersion", schemaVersion, this.con.Database);
			this.ApplyChange($"UPDATE manifest SET value={schemaVersion} WHERE property='schemaVersion'");
			Logger.WriteToLog(ssIntf, "-UpdateSchemaVersion");
		}

		private static string QuoteIdentifier(string identifier)
		{
			// Example: my"db becomes "my""db", a quoted identifier that keeps case and embedded
			// quotes.
			return "\"" + identifier.Replace("\"", "\"\"") + "\"";
		}

		private static string HidePassword(string connectionString)
		{
			// Example: "...;Password=abc;Encoding=UTF8" becomes "...;Password=***;Encoding=UTF8",
			// because the match stops at the next semicolon.
			return Regex.Replace(connectionString, "Password=[^;]*", "Password=***");
		}




		/// <summary>
		/// Outcome of InspectSchemaStatus, which the constructor switches on to choose creation or
		/// owner change.
		/// </summary>
		private enum SchemaStatus
		{
			OK = 0,
			Missing = 1,
			WrongOwner = 2
		}
	}
}
