using System;

namespace raldezo
{
    /// <summary>
    /// Interface pro zprostředkování GUI funkcí modulu raldezo v COM aplikacích (G2 a Medicus).
    /// </summary>
    public interface IClientGui : IClient, IDisposable
    {
        /// <param name="backupType"> <see cref="altetro.BackupType"/></param>
        Nullable<bool> ShowBackup(System.Object owner, string targetFile, string backupType, Nullable<Guid> dbid);
        /// <param name="restoreType"> <see cref="altetro.BackupType"/></param>
        Nullable<bool> ShowRestore(System.Object owner, string sourceFile, string restoreType, Nullable<Guid> dbid);
    }
}
