/*
 * Bundles a TableInfo with the name of its parent table and the sorted names of its child tables,
 * forming one node of the table tree. Equality checks the table, parent and children in turn, and
 * ToString renders the node as one trace line.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MSQL
{
	/// <summary>
	/// Základní prvek datové struktury uzlu sledovaných tabulek v databázi.
	/// </summary>
	public class TableNode
	{
		public readonly TableInfo Table;
		public readonly string ParentTable;
		/// <summary>
		/// Equals compares these names position by position, so two nodes with the same children in
		/// a different order are unequal.
		/// </summary>
		public readonly string[] ChildTables;

		public TableNode(TableInfo table, string parentTable, string[] childTables)
		{
			this.Table = table;
			this.ParentTable = parentTable;
			this.ChildTables = childTables;
		}

		#region Object members

		public override bool Equals(object obj)
		{
			TableNode t = obj as TableNode;
			bool ret;
			if (t == null) ret = false;
			else
			{
				ret = Table.Equals(t.Table);
				if (ret)
				{
					// The static string.Equals treats two null parents (root tables) as equal.
					ret = string.Equals(ParentTable, t.ParentTable);
					if (ret)
					{
						ret = ChildTables.Length.Equals(t.ChildTables.Length);
						if (ret)
						{
							for (int i = 0; i < ChildTables.Length; i++)
							{
								ret = ChildTables[i].Equals(t.ChildTables[i]);
								if (!ret) break;
							}
						}
					}
				}
			}
			return ret;
		}

		public override int GetHashCode()
		{
			// Equal nodes have equal TableInfo, which requires the same TableName, so hashing only
			// the name stays consistent with Equals.
			return Table.TableName.GetHashCode();
		}

		public override string ToString()
		{
			StringBuilder cols = new StringBuilder();
				foreach (KeyValuePair<string, ColumnInfo> col in Table.Columns)
				{
					if (cols.Length > 0) cols.Append(",");
					cols.AppendFormat("{0}:{1}", col.Value.ColumnName, col.Value.DataType);
				}
				
				// A null ParentTable prints as an empty last field.
				return string.Format("TABLENODE:{0}|{1}|{2}|{3}|{4}", 
					Table.TableName, cols.ToString(), string.Join(",", Table.IndexColumnNames), string.Join(",",ChildTables), ParentTable);
		}

		#endregion

	}
}
