using System;
using System.Collections.Generic;

namespace MSQL
{
	/// <summary>
	/// Shrnuje informace o tabulce získané ze SchemaReaderHelper. Používá se zejména pro zadání
	/// datové struktury v <see cref="TableNode"/>.
	/// </summary>
	public class TableInfo
	{
		public readonly string TableName;
		
		/// <summary>
		/// Sloupce s nastavenými sloupcovými hodnotami (typ, přípustná hodnota NULL a délkou v případě textových sloupců.
		/// </summary>
		public readonly IDictionary<string, ColumnInfo> Columns = new Dictionary<string, ColumnInfo>();
		public readonly string[] IndexColumnNames;

		public TableInfo(string tableName, IEnumerable<ColumnInfo> columns, ICollection<string> indexColumnNames)
		{
			// Add throws on duplicate column names, and the key keeps its original case while
			// TableName is lowercased.
			foreach (ColumnInfo c in columns)
			{
				Columns.Add(c.ColumnName, c);
			}
			TableName = tableName.ToLowerInvariant();
			IndexColumnNames = new string[indexColumnNames.Count];
			indexColumnNames.CopyTo(IndexColumnNames, 0);
			// Index column names are copied and then lowercased, so later changes to the caller's
			// collection do not show here.
			IndexColumnNames = Array.ConvertAll(IndexColumnNames, s => s.ToLowerInvariant());
		}

		#region Object members

		/// <summary>
		/// Equality compares name and columns only; index columns are ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			TableInfo t = obj as TableInfo;
			bool ret;
			if (t == null) ret = false;
			else
			{
				ret = TableName.Equals(t.TableName);
				if (ret)
				{
					ret = this.Columns.Count.Equals(t.Columns.Count);
					if (ret)
					{
						foreach (KeyValuePair<string, ColumnInfo> kvp in Columns)
						{
							ColumnInfo other;
							ret = t.Columns.TryGetValue(kvp.Key, out other) && kvp.Value.Equals(other);
							if (!ret) break;
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Hash uses only the name, which is consistent with Equals because equal tables have equal
		/// names.
		/// </summary>
		public override int GetHashCode()
		{
			return TableName.GetHashCode();
		}

		#endregion
	}
}
