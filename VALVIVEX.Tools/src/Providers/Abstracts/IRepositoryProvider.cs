using VALVIVEX.Tools.Repositories.Abstracts;

namespace VALVIVEX.Tools.Providers.Abstracts
{
    /// <summary>
    /// Contract for resolving a repository by storage type.
    /// The repository is picked by RepositoryType.
    /// </summary>
    public interface IRepositoryProvider: IProvider
    {
        TRepository GetRepository<TRepository>(RepositoryType repositoryType) where TRepository : IRepository;
    }
}
