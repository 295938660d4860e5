using System;
using System.Collections.Generic;
using VALVIVEX.Tools.Repositories.Abstracts;
using VALVIVEX.Tools.Repositories.Database.Abstracts;

namespace VALVIVEX.Tools.Repositories.Database
{
    /// <summary>
    /// The PostgreSQL store that RepositoryProvider names for RepositoryType.Postgres. No caller in this
    /// repository asks for it (logs go to the file system and the sender), so it keeps no logs and says so.
    /// </summary>
    public class PostgresRepository : IDatabaseRepository
    {
        public RepositoryType RepositoryType => RepositoryType.Postgres;

        public DatabaseType DatabaseType => DatabaseType.Postgres;

        private static NotSupportedException NotKept() => new NotSupportedException("Logs are not kept in PostgreSQL.");

        public void AddOrUpdate<TItem>(TItem item) => throw NotKept();
        public TItem Get<TItem, TKey>(TKey key) => throw NotKept();
        public void Delete<TItem>(TItem item) => throw NotKept();
        public void DeleteByKey<TKey>(TKey key) => throw NotKept();
        public TItem Remove<TItem>(TItem item) => throw NotKept();
        public TItem Remove<TItem, TKey>(TKey key) => throw NotKept();
        public IEnumerable<TItem> GetItems<TItem>(Predicate<TItem> predicate) => throw NotKept();
        public void ForEachAction<TItem>(Predicate<TItem> predicate, Action action) => throw NotKept();
    }
}
