/*
 * Database engines a database repository can target; Undefined is zero, the default.
 */
namespace VALVIVEX.Tools.Repositories.Database.Abstracts
{
    public enum DatabaseType
    {
        Undefined = 0,
        Default = 1,
        MicrosoftSql = 2,
        Oracle = 3,
        Postgres = 4,
        Mumps = 5
    }
}
