/*
 * Rewrites the stored description of each listed PostgreSQL database and collects entries for a
 * later delete pass. For each id it opens that database, reads the database's shared description
 * as XML and, for a MEDICUS description, normalises its aisUrl. When the URL changed, the XML is
 * written back with COMMENT ON DATABASE. Each entry with a URL goes into a queue shared by all
 * ids, and only after every id is processed does MedicusHelper choose which database names to
 * delete.
 */
namespace PostgresSchemaUpgrade.DbScema
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Web;
	using System.Xml;
	using valvivex.lib;
	using Npgsql;
	using PostgresSchemaUpgrade.Postgres;

	/// <summary>
	/// Zajišťuje aktualizaci Postgres databáze pro medicus
	/// </summary>
	public class DbPatcher
	{
		/// <summary>
		/// Trace switch whose default value "1" leaves entry and exit tracing on unless
		/// configuration turns it off.
		/// </summary>
		private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(DbPatcher).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(DbPatcher), "1");

		/// <summary>
		/// A failure for one id propagates out of this loop, so the remaining ids and the whole
		/// delete phase are skipped.
		/// </summary>
		public static void PatchMedicusDbsIfNeeded(DatabaseConnectionFactory factory, valvivex.lib.IValvivexServerConfig2 valvivexServerConfig, Guid[] dbIds)
		{
			Queue<MedicusHelper.MedicusDbEntry> dbs = new Queue<MedicusHelper.MedicusDbEntry>();
			foreach (var dbid in dbIds)
			{
				PatchMedicusIfNeeded(factory, valvivexServerConfig, dbid, dbs);
			}

			try
			{
				Trace.WriteLine("medicus db count: " + dbs.Count);
				// The outer catch covers a failure while choosing the names; the inner catch lets
				// one failed delete be logged while the remaining names are still tried.
				var dbsForDelete = MedicusHelper.DetermineDbsForDelete(dbs);
				Trace.WriteLine("dbsForDelete: " + String.Join(", ", dbsForDelete));

				foreach (var datname in dbsForDelete)
				{
					try
					{
						MedicusHelper.DeleteDatabase(factory, valvivexServerConfig, datname);
					}
					catch (Exception exc)
					{
						Trace.WriteLine("Database delete failed.");
						Trace.WriteLine(exc);
					}
				}
			}
			catch (Exception exc)
			{
				Trace.WriteLine("Database delete failed.");
				Trace.WriteLine(exc);
			}
		}

		public static void PatchMedicusIfNeeded(DatabaseConnectionFactory factory, valvivex.lib.IValvivexServerConfig2 valvivexServerConfig, Guid dbid, Queue<MedicusHelper.MedicusDbEntry> dbs)
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+" + nameof(PatchMedicusIfNeeded) + "|" + DateTime.Now.ToString("o") + "|" + dbid);
			try
			{
				using (var conValvivex = factory.CreateAisConnection(valvivexServerConfig, dbid))
				{
					// The same name CreateAisConnection opened: Guid format "n" gives 32 lowercase
					// hex digits with no dashes.
					string datname = "ais" + dbid.ToString("n");
					//Get description
					var description = ReadDescription(conValvivex, datname);
					if (description != null)
					{
						// xmlManifest is non-null only when the URL text was rewritten, so an
						// unchanged description issues no COMMENT statement.
						UpdateManifest(description, out var aisUrl, out var xmlManifest);

						if (xmlManifest != null)
						{
							UpdateComment(conValvivex, datname, xmlManifest);
						}

						if (aisUrl != null)
						{
							// The entry is built while the connection is still open; it is
							// disposed when this using block ends.
							dbs.Enqueue(MedicusHelper.Create(datname, aisUrl, conValvivex));
						}
					}
				}
			}
			catch (Exception exc)
			{
				Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-" + nameof(PatchMedicusIfNeeded) + ".EX" + "|" + DateTime.Now.ToString("o") + "|" + dbid);
				Trace.WriteLine(exc);
				throw;
			}

			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-" + nameof(PatchMedicusIfNeeded) + "|" + DateTime.Now.ToString("o") + "|" + dbid);
		}
		private static string ReadDescription(NpgsqlConnection conValvivex, string datname)
		{
			string description = null;
			using (NpgsqlCommand cmdSelectDescription = conValvivex.CreateCommand())
			{
				// Every row is read, and the last non-null description wins; with no description
				// the method returns null and the database is left alone.
				cmdSelectDescription.CommandText = "SELECT descr.description FROM pg_catalog.pg_database db LEFT OUTER JOIN pg_catalog.pg_shdescription descr ON db.oid=descr.objoid AND descr.classoid='pg_database'::regclass AND db.datname=@datname;";
				cmdSelectDescription.Parameters.AddWithValue("@datname", datname);

				using (NpgsqlDataReader rdr = cmdSelectDescription.ExecuteReader())
				{
					while (rdr.Read())
					{
						if (!rdr.IsDBNull(0))
						{
							description = rdr.GetString(0);
						}
					}
				}
			}
			return description;
		}

		private static void UpdateComment(NpgsqlConnection conValvivex, string datname, string xmlManifest)
		{
			using (NpgsqlCommand updateCommand = conValvivex.CreateCommand())
			{
				// Each single quote is doubled so the manifest stays one SQL string literal, e.g.
				// a'b becomes 'a''b'.
				var query = $"COMMENT ON DATABASE {datname} IS '{xmlManifest.Replace("'", "''")}';";
				updateCommand.CommandText = query;
				updateCommand.ExecuteNonQuery();
			}
		}


		private static void UpdateManifest(string description, out string aisUrl, out string xmlManifest)
		{
			aisUrl = null;
			xmlManifest = null;

			XmlDocument xdoc = new XmlDocument();
			// A null resolver stops the load from fetching external DTDs or entities; malformed
			// XML still throws and propagates to the caller.
			xdoc.XmlResolver = null;
			xdoc.LoadXml(description);

			// Paths are relative to the document, so the root element must be aisDb, and the type
			// must equal MEDICUS exactly, with no trimming.
			XmlNode xnAislType = xdoc.SelectSingleNode("aisDb/aisType");
			if (xnAislType != null && "MEDICUS".Equals(xnAislType.InnerText))
			{
				XmlNode xnAisUrl = xdoc.SelectSingleNode("aisDb/aisUrl");
				if (xnAisUrl != null && !string.IsNullOrEmpty(xnAisUrl.InnerText))
				{
					aisUrl = xnAisUrl.InnerText.Trim();
					if (!aisUrl.StartsWith("firebird://"))
					{
						aisUrl = "firebird://" + aisUrl;
						xnAisUrl.InnerText = aisUrl;
						xmlManifest = xdoc.OuterXml;
					}

					if (aisUrl != null && aisUrl.Contains("%20"))
					{
						Trace.WriteLine($"aisUrl must be decoded {aisUrl}");
						aisUrl = HttpUtility.UrlDecode(aisUrl);
						Trace.WriteLine($"aisUrl decoded {aisUrl}");
						xnAisUrl.InnerText = aisUrl;
						xmlManifest = xdoc.OuterXml;
					}
				}
			}
		}
	}
}
