using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace MSQL
{
	/// <summary>
	/// Výpočetní nástroje na nečtení schema databáze
	/// </summary>
	public class SchemaReaderTool
	{
		/// <summary>
			/// Sestaví ze slovníku, jehož položky klíč je název tabulky a hodnota název mateřské tabulky, datovou strukturu o vývojovém stromu tabulek.
		/// </summary>
		/// <param name="tableWithParentList"></param>
		/// <param name="dbHelper">Funkce pro nalezení sloupců a indexových sloupců tabulek</param>
		/// <param name="conn">Připojení k databázi</param>
		/// <returns></returns>
		static public IDictionary<string, TableNode> BuildFullTableNode(IDictionary<string, string> tableWithParentList, ISchemaReaderHelper dbHelper, IDbConnection conn)
		{
			// Map each parent table to its children. Tables whose value is null are roots and get
			// no entry here.
			Dictionary<string, Queue<string>> childListDict = new Dictionary<string, Queue<string>>();
				foreach (KeyValuePair<string, string> kvp in tableWithParentList)
				{
					if (kvp.Value != null)
					{
						Queue<string> q;
						if (!childListDict.TryGetValue(kvp.Value, out q))
						{
							q = new Queue<string>();
							childListDict.Add(kvp.Value, q);
						}
						q.Enqueue(kvp.Key);
					}
				}
				Dictionary<string, TableNode> allTables = new Dictionary<string, TableNode>();
				// One node per input key, in the order the keys are enumerated; each table costs
				// two schema queries on conn.
				foreach (string tablename in tableWithParentList.Keys)
				{
					IEnumerable<ColumnInfo> columns = dbHelper.ListColumns(conn, tablename);
					string[] indexcolumns = dbHelper.ListIndexColumns(conn, tablename);
					TableInfo tbl = new TableInfo(tablename,
				columns, indexcolumns);
					string parentTable;
					// The lookup lowercases the name but the loop uses the key as given, so a key
					// that is not already lowercase finds no parent and no children.
					if (!tableWithParentList.TryGetValue(tablename.ToLowerInvariant(), out parentTable)) parentTable = null;
					string[] childTables;
					Queue<string> q;
					if (childListDict.TryGetValue(tablename.ToLowerInvariant(), out q))
					{
						childTables = q.ToArray();
						// Children are sorted so that TableNode.Equals, which compares them by
						// position, does not depend on the queue order.
						Array.Sort(childTables);
					}
					else childTables = new string[0];

					TableNode nd = new TableNode(tbl, parentTable, childTables);

					Trace.WriteLineIf(ssIntf.Enabled, nd.ToString());

					// Add throws on a duplicate key, but keys come from a dictionary, so they are
					// distinct unless the key comparer differs.
					allTables.Add(tablename, nd);
				}
				return allTables;
		}

		/// <summary>
		/// Chování metody kontroluje a upravuje vstupní data.
		/// </summary>
		/// <param name="tables">seznam názvu tabulek, ze kterých se má sestavit parentTables</param>
		/// <returns>Jsou odstaraněny takové tabulky, které jsou jen rozšiření jiných tabulek. Například nalezne vnitřní vztahy 
		/// [CENA]-[CENA_POP] tj. vrací slovník (CENA_POP, CENA)</returns>
		/// <remarks>Pokud neexistuje rozšíření dané tabulky pak je hodnota nastavena na null</remarks>
		public static IDictionary<string, string> FindParentTablesByName(IEnumerable<string> tables)
		{
			 // The comparer orders by length only, longest first; names of equal length compare as
			 // equal.
			 StringLengthComparer stringLengthComparer = new StringLengthComparer();
				List<string> tableListDesc = new List<string>();
				foreach (string t in tables)
				{
					int i = tableListDesc.BinarySearch(t, stringLengthComparer);
					if (i < 0)
					{
						// ~i is the insertion point when no name of this length exists yet, which
						// keeps the list sorted by descending length.
						tableListDesc.Insert(~i, t);
					}
					else
					{
						tableListDesc.Insert(i, t);
					}
				}
				Dictionary<string, string> resolvedTables = new Dictionary<string, string>();
				while (tableListDesc.Count > 0)
				{
					// The longest remaining name is taken first, so only shorter names can be its
					// parent.
					string actual = tableListDesc[0];
					string parent = null;
					for (int j = 1; j < tableListDesc.Count; j++)
					{
						string potentialParent = tableListDesc[j];
						// The first match is the longest prefix. For CENA_POP, CENA and CEN, the
						// parent is CENA. StartsWith is culture-sensitive and case-sensitive.
						if (actual.StartsWith(potentialParent)) { parent = potentialParent; break; }
					}
					tableListDesc.RemoveAt(0);
					// Add throws if the same name appears twice in tables.
					resolvedTables.Add(actual, parent);
				}
				return resolvedTables;

		}


		static BooleanSwitch ssIntf = new BooleanSwitch(typeof(SchemaReaderTool).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(SchemaReaderTool).ToString(), "0");

		/// <summary>
		/// Komparator dvou řetězců, který vrací kladnou hodnotu pokud je první řetězec je delší než druhý.
		/// </summary>
		private class StringLengthComparer : IComparer<string>
		{
			#region IComparer<string> Members

			public int Compare(string x, string y)
			{
				// Arguments are swapped, so a longer x sorts before y: for x of length 8 and y of
				// length 4 the result is -1.
				
				return y.Length.CompareTo(x.Length);
			}

			#endregion
		}

	}
}
