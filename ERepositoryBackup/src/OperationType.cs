/*
 * Lists the tool's four jobs: full, differential or update backup, and restore.
 */
namespace ERepositoryBackup
{
    internal enum OperationType
    {
        FullBackup,
        DifferentialBackup,
        UpdateBackup,
        Restore
    }
}
