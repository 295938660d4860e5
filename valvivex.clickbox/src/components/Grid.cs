/*
 * A DataGridView that can save and restore its column layout and sort by column name.
 * GetColumnInfo records each column's name, header, visibility, width and display position.
 * ApplyColumnInfo matches entries to columns by name but restores only widths. Sort looks the
 * column up by name, with a fallback, and sorts in the requested direction.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace valvivex.clickbox.components {
	class Grid : DataGridView {

		public ColumnInfoCol GetColumnInfo() {
			ColumnInfoCol retVal = new ColumnInfoCol();
			if (Columns != null) {
				foreach (DataGridViewColumn column in Columns) {
					retVal.Add(new ColumnInfoObj() { Name = column.Name, 
						HeaderName = column.HeaderText, Visible = column.Visible, Width = column.Width,
						DisplayIndex = column.DisplayIndex
					});
				}
			}
			return retVal;
		}

		public void ApplyColumnInfo(ColumnInfoCol columnInfo) {
			if (columnInfo == null) {
				throw new ArgumentNullException("columnInfo");
			}
			foreach (ColumnInfoObj item in columnInfo) {
				DataGridViewColumn column = Columns[item.Name];
				if (column != null) {
					// A width below 0 keeps the column's current width, and entries for columns
					// the grid no longer has are skipped.
					if (item.Width > -1) column.Width = item.Width;

				}
			}
		}
		public void Sort(string sortColumn, SortOrder sortOrder, DataGridViewColumn sortColumnDefault) {
			ListSortDirection direction = ListSortDirection.Ascending;
			if (sortOrder == SortOrder.Descending) direction = ListSortDirection.Descending;

			// If no column is named sortColumn, the given default column is used, or the first
			// column when no default is passed.
			DataGridViewColumn col = (sortColumnDefault == null) ? Columns[0] : sortColumnDefault;
			if (!string.IsNullOrEmpty(sortColumn)) {
				foreach (DataGridViewColumn c in Columns) {
					if (c.Name == sortColumn) {
						col = c;
						break;
					}
				}
			}
			if (this!=null) this.Sort(col, direction);
		}
	}
}
