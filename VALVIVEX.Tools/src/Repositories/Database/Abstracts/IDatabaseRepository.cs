/*
 * A generic repository that also reports which database engine it uses.
 */
using VALVIVEX.Tools.Repositories.Abstracts;

namespace VALVIVEX.Tools.Repositories.Database.Abstracts
{
    public interface IDatabaseRepository : IRepository
    {
        DatabaseType DatabaseType { get; }
    }
}
