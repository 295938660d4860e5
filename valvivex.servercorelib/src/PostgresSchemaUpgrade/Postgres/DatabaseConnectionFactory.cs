namespace PostgresSchemaUpgrade.Postgres
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Threading;
	using VALVIVEX.CustomActionsBase.Postgres;
	using valvivex.lib;
	using Npgsql;
	using PostgresSchemaUpgrade.DbScema;

	public class DatabaseConnectionFactory : IDbUpdaterApplyConnectionFactory, ISchemaFactoryConnectionFactory
	{
		/// <summary>
		/// Prefix shared by database-name construction and by stripping the name back to a Guid in
		/// GetDatabaseList.
		/// </summary>
		private const string AISPREFIX = "ais";

		/// <summary>
		/// Default value "1" turns tracing on unless configuration overrides the switch.
		/// </summary>
		private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(DatabaseConnectionFactory).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(DatabaseConnectionFactory), "1");

		public NpgsqlConnection CreateAisConnection(IValvivexServerConfig2 valvivexServerConfig, Guid dbid)
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+" + nameof(this.CreateAisConnection) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig + "|" + dbid);

			var port = valvivexServerConfig.ResolvePostgressPort();
			// Example: dbid 0f8fad5b-d9cb-469f-a165-70867728950e gives database
			// "ais0f8fad5bd9cb469fa16570867728950e"; ToLowerInvariant keeps it identical to the
			// name DbPatcher builds.
			var databaseName = $"{AISPREFIX}{dbid:N}".ToLowerInvariant();
			var userId = valvivexServerConfig.GetPostgresSuperUserName();
			var pass = valvivexServerConfig.GetPostgresSuperUserPassword();
			// Enlist=false keeps the connection out of any ambient System.Transactions
			// transaction, and CommandTimeout=180 limits each command to 180 seconds; this
			// connection alone turns pooling off.
			var connectionString = $"Server=127.0.0.1;Port={port};Database={databaseName};User ID={userId};Password={pass};Encoding=UTF8;Enlist=false;CommandTimeout=180;Pooling=False;MaxPoolSize=2";

			var con = new NpgsqlConnection(connectionString);
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "before Open" + "|" + DateTime.Now.ToString("o"));
			con.Open();
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-" + nameof(this.CreateAisConnection) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig + "|" + dbid + "|" + con);
			return con;
		}

		/// <summary>
		/// Connects to the same ais database, but logs in as the role named schemaName, using
		/// schemaName as the password too.
		/// </summary>
		public NpgsqlConnection CreateAisConnectionModul(IValvivexServerConfig2 valvivexServerConfig, Guid dbid, string schemaName)
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+" + nameof(this.CreateAisConnectionModul) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig + "|" + dbid + "|" + schemaName);

			var port = valvivexServerConfig.ResolvePostgressPort();
			var databaseName = $"{AISPREFIX}{dbid:N}".ToLowerInvariant();
			var userId = schemaName;
			var pass = schemaName;
			var connectionString = $"Server=127.0.0.1;Port={port};Database={databaseName};User ID={userId};Password={pass};Encoding=UTF8;Enlist=false;CommandTimeout=180;Pooling=True;MaxPoolSize=2";

			var con = new NpgsqlConnection(connectionString);
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "before Open" + "|" + DateTime.Now.ToString("o"));
			con.Open();
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-" + nameof(this.CreateAisConnectionModul) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig + "|" + dbid + "|" + schemaName + "|" + con);
			return con;
		}

		/// <summary>
		/// Targets the postgres maintenance database, which exists whatever ais databases do;
		/// GetDatabaseList needs this because it lists databases from the server catalog.
		/// </summary>
		public NpgsqlConnection CreateGloalConnection(IValvivexServerConfig2 valvivexServerConfig)
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+" + nameof(this.CreateGloalConnection) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig);

			var port = valvivexServerConfig.ResolvePostgressPort();
			var userId = valvivexServerConfig.GetPostgresSuperUserName();
			var pass = valvivexServerConfig.GetPostgresSuperUserPassword();
			var connectionString = $"Server=127.0.0.1;Port={port};Database=postgres;User ID={userId};Password={pass};Encoding=UTF8;Enlist=false;CommandTimeout=180;Pooling=True;MaxPoolSize=2";

			var con = new NpgsqlConnection(connectionString);
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "before Open" + "|" + DateTime.Now.ToString("o"));
			con.Open();
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-" + nameof(this.CreateGloalConnection) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig + "|" + con);
			return con;
		}

		/// <summary>
		/// Superuser login to a database named by the caller, passed into the connection string
		/// unchanged.
		/// </summary>
		public NpgsqlConnection CreateGloalModuleConnection(IValvivexServerConfig2 valvivexServerConfig, string moduleDatabaseName)
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+" + nameof(this.CreateGloalModuleConnection) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig);

			var port = valvivexServerConfig.ResolvePostgressPort();
			var userid = valvivexServerConfig.GetPostgresSuperUserName();
			var pass = valvivexServerConfig.GetPostgresSuperUserPassword();
			var connectionString = $"Server=127.0.0.1;Port={port};Database={moduleDatabaseName};User ID={userid};Password={pass};Encoding=UTF8;Enlist=false;CommandTimeout=180;Pooling=True;MaxPoolSize=2";
			var con = new NpgsqlConnection(connectionString);
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "before Open" + "|" + DateTime.Now.ToString("o"));
			con.Open();
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-" + nameof(this.CreateGloalModuleConnection) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig + "|" + con);
			return con;
		}

		/// <summary>
		/// Same target as the overload above, but logs in as the schemaName role with schemaName as
		/// its password.
		/// </summary>
		public NpgsqlConnection CreateGloalModuleConnection(IValvivexServerConfig2 valvivexServerConfig, string moduleDatabaseName, string schemaName)
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+" + nameof(this.CreateGloalModuleConnection) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig);

			var port = valvivexServerConfig.ResolvePostgressPort();
			var userid = schemaName;
			var pass = schemaName;
			var connectionString = $"Server=127.0.0.1;Port={port};Database={moduleDatabaseName};User ID={userid};Password={pass};Encoding=UTF8;Enlist=false;CommandTimeout=180;Pooling=True;MaxPoolSize=2";

			var con = new NpgsqlConnection(connectionString);
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "before Open" + "|" + DateTime.Now.ToString("o"));
			con.Open();
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-" + nameof(this.CreateGloalModuleConnection) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig + "|" + con);
			return con;
		}

		public Guid[] GetDatabaseList(IValvivexServerConfig2 valvivexServerConfig)
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+" + nameof(this.GetDatabaseList) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig);

			// A queue keeps the Guids in the order the reader returns the names.
			var guids = new Queue<Guid>();
			using (var con = this.CreateGloalConnection(valvivexServerConfig))
			{
				using (var cmd = con.CreateCommand())
				{
					// vyhledat všechny databáze v postgres serveru ze seznamu psysicky dostupnych postgres databazi odstranime vsechny
					// postgres databaze ktere nejsou platne AIS verze 1.1.2.417
					// jsou rozpoznany podle kodovane verze v komentari databaze
					cmd.CommandText = "SELECT pg_database.datname FROM pg_database JOIN pg_shdescription ON pg_shdescription.objoid=pg_database.oid WHERE pg_database.datname LIKE 'ais________________________________'";
					// The inner join drops databases with no shared description row; in LIKE each
					// underscore matches exactly one character, so only "ais" plus a fixed-length
					// suffix qualifies.
					using (var reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							var nextDatname = reader.GetString(0);
							var foundKey = nextDatname.Substring(AISPREFIX.Length);
							// new Guid throws FormatException on a suffix that is not a Guid,
							// which ends the listing with an exception instead of skipping that
							// name.
							var foundGuid = new Guid(foundKey);
							guids.Enqueue(foundGuid);
						}
					}
				}
			}

			// Copied to an array so callers get a fixed snapshot; an empty array means no matching
			// database.
			var guidsArray = guids.ToArray();
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+" + nameof(this.GetDatabaseList) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig + "|" + guidsArray.Length);
			return guidsArray;
		}

		/// <summary>
		/// Výstup příkazu GetDatabaseList vyžaduje, aby postgres databaze byla v online stavu
		/// </summary>
		public Guid[] GetDatabaseListWithWaitForStartup(IValvivexServerConfig2 valvivexServerConfig, CancellationToken ct)
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+" + nameof(this.GetDatabaseListWithWaitForStartup) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig + "|" + ct);
			Guid[] r;

			try
			{
				//If databse is starting up, wait for 50s
				var endTime = DateTime.Now.AddSeconds(50);
				// The deadline is fixed at 50 seconds after the first attempt, and a failed
				// attempt is retried at once, with no pause between tries.
				while (true)
				{
					try
					{
						r = this.GetDatabaseList(valvivexServerConfig);
						break;
					}
					catch (Exception exc)
					{
						// Rethrows when a retry makes no sense or the deadline has passed; that
						// exception lands in the outer catch, which logs and rethrows it.
						PostgresConnectionErrorAnalyzer.FailIfRetryIsNotPossible(exc, endTime);
						Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "postgres warmup - retry..." + "|" + DateTime.Now.ToString("o") + "|" + exc.GetType() + "|" + exc.Message);
					}
				}
			}
			catch (Exception exc)
			{
				Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-" + nameof(this.GetDatabaseListWithWaitForStartup) + ".NPGEXtimeout" + "|" + DateTime.Now.ToString("o") + "|" + exc);
				throw exc;
			}

			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-" + nameof(this.GetDatabaseListWithWaitForStartup) + "|" + DateTime.Now.ToString("o") + "|" + valvivexServerConfig + "|" + r?.Length);
			return r;
		}
	}
}
