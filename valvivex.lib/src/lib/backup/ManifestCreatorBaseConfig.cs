/*
 * Read-only backup settings: IUserChoice carries the backup type, optional database id and server
 * URL, and the base config adds directory paths.
 */
using altetro;
using System;

namespace valvivex.lib.backup
{
    public interface IManifestCreatorBaseConfig : IUserChoice
    {
        string CoreDir { get; }
        string DeployPath { get; }
        string UpdatesDir { get; }
    }

    public interface IUserChoice
    {
        BackupType BackupType { get; }
        Guid? DbId { get; }
        string G2ServerUrl { get; }
    }
}
