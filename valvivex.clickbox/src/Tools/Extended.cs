/*
 * Extension helpers for strings and WinForms controls: nullable parsing, accent stripping, row
 * lookup and selection in a DataGridView, and running work on a control's UI thread.
 * SelectFindFirst chains FindFirst and SetRowIndex, so a text search finds the matching row,
 * selects it and scrolls to it, and RowIndex reads the selection back. The grid methods use -1 to
 * mean no row.
 */
using System;
using System.Linq;
using System.Text;
using valvivex.clickbox.dto;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using valvivex.clickbox.Tools;
using System.Reactive.Concurrency;

namespace valvivex.clickbox.Tools
{
    /// <summary>
    /// Třída obsahující pomocné fce
    /// </summary>
    [ComVisible(false)]
    public static partial class Helper
    {
        /// <summary>
        /// Because it is an extension method, it can be called on a null string and returns true.
        /// </summary>
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
        
        /// <summary>
        /// For example, "42" gives 42, while "4.2" or null gives DefaultValue.
        /// </summary>
        public static int? ToInt(this string value, int? DefaultValue = null)
        {
            int y;
            if (Int32.TryParse(value, out y)) return y;
            return DefaultValue;
        }
        
        public static string RemoveDiacritics(this string value)
        {
            // FormD splits accented letters into a base letter and combining marks, such as č into
            // c plus a caron. Dropping NonSpacingMark characters then turns "Příliš" into
            // "Prilis".
            value = value.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(value[i]) != System.Globalization.UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(value[i]);
                }
            }
            return sb.ToString();
        }

        public static int RowIndex(this DataGridView grid)
        {
            // Gives the index of the first selected row in row order, or -1 for a null grid, no
            // rows or no selection.
            int index = -1;
            if (grid == null) return index;
            if (grid.Rows.Count == 0) return index;

            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.Selected)
                {
                    index = row.Index;
                    break;
                }
            }
            return index;
        }

        public static int FindFirst(this DataGridView grid, string findText, int columnIndex)
        {
            // Case-insensitive prefix match in the given column that skips the new-row
            // placeholder; an empty findText matches the first data row. Returns -1 for a null
            // grid or a column index outside the grid.
            int index = -1;
            if (grid == null) return index;
            if (columnIndex < 0 || columnIndex >= grid.ColumnCount) return index;
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow) continue;
                // ToLower uses the current culture on both sides of the comparison.
                if (row.Cells[columnIndex].Value.ToString().ToLower().StartsWith(findText.ToLower()))
                {
                    index = row.Index;
                    break;
                }
            }
            return index;
        }

        public static bool SelectFindFirst(this DataGridView grid, string findText, int columnIndex)
        {
            int index = FindFirst(grid, findText, columnIndex);
            if (index == -1) return false;
            grid.SetRowIndex(index);
            return true;
        }

        public static void SetRowIndex(this DataGridView grid, int? index = null)
        {
            if (grid == null) return;
            if (grid.Rows.Count == 0) return;
            // Deselects every row first so that only the target row ends up selected.
            foreach (DataGridViewRow row in grid.Rows)
            {
                row.Selected = false;
            }
            // No index means the last row, and an index past the end is clamped; for example, 15
            // with 10 rows selects row 9.
            if (!index.HasValue) index = grid.Rows.Count - 1;
            if (index > (grid.Rows.Count - 1)) index = grid.Rows.Count - 1;
            if (grid.RowCount > 0)
            {
                grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(row => row.Index == index).Selected = true;
                // Scrolls so that the newly selected row is the first one shown.
                grid.FirstDisplayedScrollingRowIndex = grid.SelectedRows[0].Index;
            }
        }

        public static DataGridViewRow[] SelectedRows(this DataGridView grid)
        {
            // Leaves out the new-row placeholder.
            return grid.SelectedRows.OfType<DataGridViewRow>()
            .Where(row => !row.IsNewRow).ToArray();
        }

        public static void SafeCall(this Control control, MethodInvoker action)
        {
            // Off the UI thread, BeginInvoke queues the action and returns at once without
            // waiting. On the UI thread, the action runs synchronously before SafeCall returns.
            if (control.InvokeRequired)
            {
                control.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
