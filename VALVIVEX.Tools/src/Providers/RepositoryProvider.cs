/*
 * Maps a RepositoryType to a repository instance. It keeps one file-system repository and one
 * Postgres repository, each created only when first requested and then reused.
 */
using System;
using System.Diagnostics;
using VALVIVEX.Tools.Providers.Abstracts;
using VALVIVEX.Tools.Repositories.FileSystem;
using VALVIVEX.Tools.Repositories.Abstracts;
using VALVIVEX.Tools.Repositories.Database;

namespace VALVIVEX.Tools.Providers
{
    public class RepositoryProvider : IRepositoryProvider
    {
        #region Fields

        private IRepository fileSystemRepository;
        private IRepository postgresRepository;


        #endregion

        #region Implementations

        /// <summary>
        /// Gets the repository by the repository type
        /// </summary>
        /// <typeparam name="TRepository"></typeparam>
        /// <param name="repositoryType">The type of persist operation</param>
        /// <returns>The repository</returns>
        public TRepository GetRepository<TRepository>(RepositoryType repositoryType) where TRepository : IRepository
        {
            try
            {
                switch (repositoryType)
                {
                    case RepositoryType.FileSystem:
                        // A cast from an interface type to a type parameter is allowed directly. A
                        // mismatched TRepository throws InvalidCastException, which is caught
                        // below.
                        return (TRepository)FileSystemRepository;                        
                    case RepositoryType.Postgres:
                        return (TRepository)PostgresRepository;
                    default:
                        throw new NotImplementedException(repositoryType.ToString());
                }
            }
            catch (Exception e)
            {
                // InjectManager calls DeleteByKey on this result directly, so a default null
                // returned here surfaces there as an exception, which InjectManager traces.
                Trace.WriteLine(e.Message);
                return default(TRepository);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Building a repository is deferred to this getter, so no Postgres repository is built
        /// when only FileSystem is requested.
        /// </summary>
        protected IRepository FileSystemRepository => fileSystemRepository ?? (fileSystemRepository = new FileSystemRepository());
        protected IRepository PostgresRepository => postgresRepository ?? (postgresRepository = new PostgresRepository());


        #endregion

    }
}
