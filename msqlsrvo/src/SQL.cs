using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace MSQL
{
	/// <summary>
	/// Struktura pro vkládání parametrů do funkcí POmSQL
	/// </summary>
	public struct SqlP
	{
		public string Name;
		public DbType Type;
		public Object Value;

		/// <summary>
		/// Konstruktor parametru
		/// </summary>
		/// <param name="name">Název parametru beze znaku @.</param>
		/// <param name="type">Datový typ</param>
		/// <param name="val">Hodnota</param>
		public SqlP(string name, DbType type, Object val)
		{
			Name = name;
			Type = type;
			Value = val;
		}
	}

	/// <summary>
	/// Pomocná funkce pro tvorbu řetězců a pro jejich oddělování požadowaným znakem.
	/// </summary>
	public class Separator
	{
		/// <summary>
		/// The first ToString returns the prefix, or an empty string if there is none; every later
		/// call returns the separator. Each instance therefore serves a single join.
		/// </summary>
		bool notFirst;
		string prefix;
		string separator;

		public Separator(string prefix, string separator) { this.prefix = prefix; this.separator = separator; }
		public Separator(string separator) { this.separator = separator; }

		public override string ToString()
		{
			string ret;
			if (notFirst) { ret = separator; }
			else
			{
				if (prefix != null) ret = prefix;
				else ret = "";
			}
			notFirst = true;
			return ret;
		}

	}

	/// <summary>
	/// Pomocné funkce pro každý SQL dotaz k databázi
	/// </summary>
	public class Sql
	{
		/// <summary>
		/// The switch is off by default ("0"). This name keeps its case, while SchemaReaderTool's
		/// switch is lowercased.
		/// </summary>
		static BooleanSwitch ssIntf = new BooleanSwitch(typeof(Sql).Name, "Protokoluje cinnost tridy Sql", "0");

		#region SQLCommand Persepective Functions (ExecuteNonQuery, Execute Reader, ExecuteScalar)

		/// <summary>
		/// Provede SQL příkaz nejsou nad rámec <see cref="IDbCommand.ExecuteNonQuery()"/>
		/// </summary>
		public static void ExecuteNonQuery(IDbConnection connection, IDbTransaction trans, string commandText, SqlP[] SqlPs)
		{
			// SqlPs must not be null, since foreach would throw. A parameter name is passed as
			// given and any provider-specific prefix is not added.
			using (IDbCommand vyr = connection.CreateCommand())
			{
				//Je prodlužen čas provedení SQL dotazu, protože by mohlo z důvodu zátěže docházet k výpadkům. 
				vyr.CommandTimeout = 0;

				if (trans != null) vyr.Transaction = trans;
				vyr.CommandText = commandText;
				foreach (SqlP param in SqlPs) //Vyplněny parametry
				{
					IDbDataParameter par = vyr.CreateParameter();
					par.ParameterName = param.Name;
					par.DbType = param.Type;
					par.Value = param.Value;
					vyr.Parameters.Add(par);
				}
				// With tracing on, parameter values are written to the trace in full.
				Trace.WriteLineIf(ssIntf.Enabled, string.Format("+Sql|ExecuteNonQuery|{0}|{1}", vyr.CommandText, string.Join("^", Array.ConvertAll(SqlPs, q => string.Format("{0}_{1}_{2}", q.Name, q.Type, q.Value)))));
				//Provádí se příkaz
				int i= vyr.ExecuteNonQuery();
				Trace.WriteLineIf(ssIntf.Enabled, string.Format("-Sql|rowcount|{0}", i));
			}
		}


		/// <summary>
		/// Fills cols from the first row only. Every column the result returns must exist in cols,
		/// or the indexer throws ArgumentException. Returns false with cols untouched when there is
		/// no row. The default command timeout applies here, unlike ExecuteNonQuery.
		/// </summary>
		public static bool ExecuteRow(IDbConnection connection, IDbTransaction trans, string commandText, SqlP[] SqlPs, SqlColumnList cols)
		{
			bool bret;
			using (IDbCommand vyr = connection.CreateCommand())
			{
				if (trans != null) vyr.Transaction = trans;
				vyr.CommandText = commandText;
				foreach (SqlP param in SqlPs) //Vyplněny parametry
				{
					IDbDataParameter par = vyr.CreateParameter();
					par.ParameterName = param.Name;
					par.DbType = param.Type;
					par.Value = param.Value;
					vyr.Parameters.Add(par);
				}
				Trace.WriteLineIf(ssIntf.Enabled, vyr.CommandText);
				IDataReader rea;
				try
				{
					rea = vyr.ExecuteReader(CommandBehavior.SingleRow);
				}
				catch (Exception ex)
				{
					// Failures are logged even with the switch off; only the parameter lines
					// depend on it.
					Trace.WriteLine(string.Format("{0}|DBEXCEPTION|{1}",ssIntf.DisplayName, DateTime.Now.ToString("o")));
					Trace.WriteLine(vyr.CommandText);
					foreach (IDataParameter p in vyr.Parameters)
					{
						Trace.WriteLineIf(ssIntf.Enabled,string.Format("par|{0}|{1}|{2}", p.ParameterName, p.DbType, p.Value));
					}
					Trace.WriteLine(ex.ToString());
					// A bare throw keeps the original stack trace.
					throw;
				}
				using (rea)
				{
					if (bret = rea.Read())
					{
						for (int i = 0; i < rea.FieldCount; i++)
						{
							string name = rea.GetName(i);
							object val = rea.GetValue(i);
							// A NULL database value arrives as DBNull.Value.
							cols[name] = val;
						}
					}

				}

			}
			return bret;
		}

		/// <summary>
		/// Provede SQL příkaz nejsou nad rámec <see cref="IDbCommand.ExecuteScalar()"/>
		/// </summary>
		public static object ExecuteScalar(IDbConnection connection, IDbTransaction trans, string commandText, SqlP[] SqlPs)
		{
			object ret;
			using (IDbCommand vyr = connection.CreateCommand())
			{
				if (trans != null) vyr.Transaction = trans;
				vyr.CommandText = commandText;
				foreach (SqlP param in SqlPs) //Vyplněny parametry
				{
					IDbDataParameter par = vyr.CreateParameter();
					par.ParameterName = param.Name;
					par.DbType = param.Type;
					par.Value = param.Value;
					vyr.Parameters.Add(par);
				}
				Trace.WriteLineIf(ssIntf.Enabled, string.Format("+Sql|ExecuteScalar|{0}|{1}", vyr.CommandText, string.Join("^", Array.ConvertAll(SqlPs, q => string.Format("{0}_{1}_{2}", q.Name, q.Type, q.Value)))));
				//Provádí se příkaz
				ret = vyr.ExecuteScalar();
				Trace.WriteLineIf(ssIntf.Enabled, string.Format("-Sql|result|{0}", ret));
			}
			return ret;
		}
		/// <summary>
		/// Provede SQL příkaz, který vrací tabulku
		/// </summary>
		/// <param name="connection">Připojení na databázi</param>
		/// <param name="trans">Databázová transakce</param>
		/// <param name="commandText">Text SQL příkazu</param>
		/// <param name="SqlPs">Parametry, které se doplňují do SQL příkazu.</param>
		/// <returns></returns>
		public static IEnumerable<object[]> ExecuteTable(IDbConnection connection, IDbTransaction trans, string commandText, SqlP[] SqlPs)
		{
			using (IDbCommand cmd = connection.CreateCommand())
			{
				if (trans != null) cmd.Transaction = trans;
				cmd.CommandText = commandText;
				foreach (SqlP param in SqlPs) //Vyplněny parametry
				{
					IDbDataParameter par = cmd.CreateParameter();
					par.ParameterName = param.Name;
					par.DbType = param.Type;
					par.Value = param.Value;
					cmd.Parameters.Add(par);
				}
				Trace.WriteLineIf(ssIntf.Enabled, cmd.CommandText);
				Trace.WriteLineIf(ssIntf.Enabled,"SELECTPAR: "+string.Join(",",Array.ConvertAll<SqlP,string>(SqlPs,p=>string.Format("{0}:{1}={2}",p.Name,p.Type,p.Value))));
				using (IDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
				{
					while(reader.Read())
					{
						object[] record=new object[reader.FieldCount];
						// GetValues fills the whole row in one call; the loop only repeats that
						// work FieldCount times.
						for (int i=0;i<reader.FieldCount;i++)
							reader.GetValues(record);
						yield return record;
					}
					
				}
			}
		}
		#endregion
	}
}
