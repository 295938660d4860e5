using System;
using System.Collections.Generic;
using System.Collections;

namespace MSQL
{
    /// <summary>
    /// Schovává kolekce názvů sloupců v tabulce SQL a jejích hodnot. 
	 /// Kolekce je primárně dodávána do implementace <see cref="IWriteParam"/>, protože 
	 /// nelze dopředu znát množinu sloupců, do kterých se hodnoty zapíší. 
    /// </summary>
	 /// <remarks>
	 /// Tato třída slouží pro předávání hodnot mezi aplikační vrstvou, která pracuje se strukturou SQL databáze
	 /// a programovou vrstvou, která pracuje s datovými objesky. 
	 /// </remarks>
	public class SqlColumnList
	{
		string[] columnNames;
		object[] values;
		int[] sortedpositions;
		IComparer columnNamesComparer;

		/// <summary>
		/// Konstruuje dvojici vzájemně spárovaného pole hodnot a názvů sloupců.
		/// </summary>
		/// <param name="columnNames">Pole názvů SQL sloupců</param>
		/// <param name="values">Pole hodnot. Nesmí to být null. 
		/// <see cref="System.DBNull.Value"/> se použije místo null.</param>
		/// <remarks>
		/// Konstruktor neprovádí kopírování polí, ale ukládá do dvou instančních proměnných jejich odkazy. Při budoucích přístupech k hodnotám by tak mohlo dojít ke změně původních dat.
		/// </remarks>
		public SqlColumnList(string[] columnNames, object[] values)
		{
			if (columnNames.Length != values.Length)
			{
				throw new ArgumentException("Nesouhlasí počet sloupců s počtem hodnot");
			}
			this.columnNames = columnNames;
			this.values = values;
			// sortedpositions holds indexes into columnNames, ordered case-insensitively by name,
			// so lookups can binary-search without reordering the caller's arrays. The arrays are
			// not copied, so later changes to names break the order.
			sortedpositions=new int[columnNames.Length];
			for (int i=0;i<sortedpositions.Length;i++) { sortedpositions[i]=i; }
			columnNamesComparer = new ColumnNamesComparer(columnNames);
			Array.Sort(sortedpositions, columnNamesComparer);
		}

		/// <summary>
		/// Vrací odkaz na pole názvů sloupců, do kterých se mají zapsat hodnoty. 
		/// </summary>
		/// <remarks>
		/// Vrací odkaz, se kterým lze hýbat. V případě potřeby použijte metodu <see cref="Array.CopyTo(Array,Int32)"/>
		/// </remarks>
		public string[] Names { get { return columnNames; } }

		/// <summary>
		/// Vrací odkaz na pole hodnot. Jejich sekvence odpovídá poli názvů sloupců {<see cref="Names"/>}
		/// </summary>
		public object[] Values { get { return values; } }

		/// <summary>
		/// Umožňuje čterat i zapisovat hodnotu do daného sloupce.
		/// </summary>
		/// <param name="name">Název sloupce</param>
		/// <returns></returns>
		/// <exception cref="ArgumentException">Není nalezen název sloupce.</exception>
		public object this[string name]
		{
			get
			{
				object ret;
				// The comparer accepts either an int index or a string, which lets the search key
				// be a name while the elements are indexes.
				int index = System.Array.BinarySearch(sortedpositions, name, this.columnNamesComparer);
				if (index >= 0 && index < sortedpositions.Length)
				{
					ret = values[sortedpositions[index]];
				}
				else
				{
					throw new ArgumentException(string.Format("Sloupec {0} nenalezen",name), "name");
				}
				return ret;
			}
			set
			{
				int index = System.Array.BinarySearch(sortedpositions, name, this.columnNamesComparer);
				if (index >= 0)
				{
					// Writes go into the caller's values array.
					values[sortedpositions[index]] = value;
				}
				else throw new ArgumentException();
			}
		}

		/// <summary>
		/// Vrací příznak, že v seznamu je zaznamenán sloupec s daným názvem.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool Contains(string name) {
			int result = System.Array.BinarySearch(sortedpositions, name, this.columnNamesComparer);
			
			return result >= 0;
		}

		/// <summary>
		/// Komparace sloupců v tabulce načtených ze služby SQL databáze.
		/// </summary>
		private class ColumnNamesComparer:IComparer
		{
			string[] columnNames;
			IComparer innerComparer=new CaseInsensitiveComparer(System.Globalization.CultureInfo.InvariantCulture);

			public ColumnNamesComparer(string[] columnNames)
			{
				this.columnNames = columnNames;
			}

			#region IComparer Members

			public int Compare(object x, object y)
			{
				string left;
				// Any object that is not a string must be an int index, or the cast throws.
				if (x is string) { left = (string)x; } else { int idx = (int)x; left = columnNames[idx]; }
				string right;
				if (y is string) { right = (string)y; } else { int idx = (int)y; right = columnNames[idx]; }

				
				return innerComparer.Compare(left, right);
			}

			#endregion
		}

	}
}
