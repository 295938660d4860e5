using System;
using System.Threading;
using altetro;

namespace Altetro.Tests
{
    internal static class ArchiverRun
    {
        public static readonly Guid Ais1 = new Guid("11111111111111111111111111111111");
        public static readonly Guid Ais2 = new Guid("22222222222222222222222222222222");

        public static OperationConfig Config(PostgresFixture pg, string archive, OperationConfig.BasicFunctionType function, BackupType type, Guid? dbid = null, string g2ServerUrl = null)
        {
            return new OperationConfig(archive, pg, type, dbid, function, true, false, false, g2ServerUrl);
        }

        /// <summary>
        /// Starts the job and polls its status as a caller does until it ends.
        /// </summary>
        public static bool Run(OperationConfig config, out string progress)
        {
            using (var archiver = new ValvivexArchiver(config))
            {
                bool? result;
                while (!(result = archiver.GetBackupStatus(out progress, null, null)).HasValue)
                    Thread.Sleep(100);
                return result.Value;
            }
        }
    }
}
