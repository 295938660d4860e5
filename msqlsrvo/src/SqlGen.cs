/*
 * Appends to the caller's StringBuilder a query that finds child-table key values with no matching
 * parent row, by outer-joining on every given column and keeping rows whose parent columns are
 * null.
 */
namespace MSQL {
    using System.Text;

    public class SqlGen {

        /// <summary>
        /// Each column name is used on both tables, so it must exist under the same name in parent
        /// and child.
        /// </summary>
        public static void MissingPublicKeys(
          StringBuilder commandBuilder, string parentTable, string childTable,
          string[] slaveIndexColumnNames) {

            commandBuilder.Append("SELECT DISTINCT ");
            Separator sep = new Separator(",");
            foreach (string s in slaveIndexColumnNames) {
                commandBuilder.AppendFormat("{0}{2}.{1}", sep, s, childTable);
            }

            // The left outer join keeps every child row and leaves the parent columns null where
            // no parent matches.
            commandBuilder.AppendFormat(" FROM {0} LEFT OUTER JOIN {1} ON ", childTable, parentTable);
            Separator and = new Separator(" AND ");
            foreach (string s in slaveIndexColumnNames) {
                commandBuilder.AppendFormat("{0}{2}.{1}={3}.{1}",
                  and, s, childTable, parentTable);
            }

            commandBuilder.Append(" WHERE ");
            and = new Separator(" AND ");
            foreach (string s in slaveIndexColumnNames) {
                // The null test is on parentTable columns, since the join leaves only those empty
                // for orphan rows.
                commandBuilder.AppendFormat("{0}{2}.{1} IS NULL", and, s, parentTable);
            }
        }

    } // SqlGen
}
