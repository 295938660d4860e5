/*
 * Declares the result of a schema query: the queried column names and how they split into data,
 * filter, parent, variable, value, unknown and ordering columns, given as index arrays,
 * index-to-name pairs and lengths.
 */
using System.Collections.Generic;

namespace MSQL
{
    /// <summary>
    /// Sort direction for order columns; the values start at 1, so a default Direction, which is 0,
    /// is neither ASC nor DESC.
    /// </summary>
    public enum Direction
    {
        ASC = 1,
        DESC = 2
    }

    public interface ISchemaQuery
    {
        string[] ColumnNames { get; }
        IEnumerable<KeyValuePair<int, string>> DataColumnNames { get; }
        int FilterColumnLength { get; }
        IEnumerable<KeyValuePair<int, string>> FilterColumnNames { get; }
        int[] FilterColumns { get; }
        KeyValuePair<int, Direction>[] OrderColumnDirections { get; }
        IEnumerable<KeyValuePair<string, Direction>> OrderColumnNameAndDirections { get; }
        IEnumerable<int> OrderColumns { get; }
        int ParentColumnLength { get; }
        IEnumerable<KeyValuePair<int, string>> ParentColumnNames { get; }
        int[] ParentColumns { get; }
        IEnumerable<KeyValuePair<int, string>> UnknownColumnNames { get; }
        int[] UnknownColumns { get; }
        int[] ValueColumns { get; }
        int VariableColumnLength { get; }
        IEnumerable<KeyValuePair<int, string>> VariableColumnNames { get; }
        int[] VariableColumns { get; }
    }
}
