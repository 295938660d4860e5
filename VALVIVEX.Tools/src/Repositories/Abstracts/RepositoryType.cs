/*
 * Repository backing kinds; Undefined is zero, the value of an unset field.
 */
namespace VALVIVEX.Tools.Repositories.Abstracts
{
    public enum RepositoryType
    {
        Undefined = 0,
        Default = 1,
        FileSystem = 11,
        Postgres = 22
    }
}
