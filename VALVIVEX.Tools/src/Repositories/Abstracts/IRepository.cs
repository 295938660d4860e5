using System;
using System.Collections.Generic;

namespace VALVIVEX.Tools.Repositories.Abstracts
{
    /// <summary>
    /// A generic store. AddOrUpdate replaces an existing item rather than duplicating it. Remove
    /// returns the deleted item, while Delete only deletes it. The type arguments must match the
    /// stored item and key types. ForEachAction runs an action that receives no item, once for each
    /// item that meets the predicate.
    /// </summary>
    public interface IRepository
    {
        /// <summary>
        /// Vrati typ <see cref="RepositoryType"/>
        /// </summary>
        RepositoryType RepositoryType { get; }

        /// <summary>
        /// Prida alebo upravi dany parameter
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <param name="item"></param>
        void AddOrUpdate<TItem>(TItem item);

        /// <summary>
        /// Vytiahne objekt podla kluca 
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        TItem Get<TItem, TKey>(TKey key);

        /// <summary>
        /// Vymaze objekt
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <param name="item"></param>
        void Delete<TItem>(TItem item);

        /// <summary>
        /// Vymaze objekt podla kluca
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="key"></param>
        void DeleteByKey<TKey>(TKey key);

        /// <summary>
        /// Vrati a vymaze objekt 
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <param name="item"></param>
        /// <returns></returns>
        TItem Remove<TItem>(TItem item);

        /// <summary>
        /// Vrati a vymaze objekt podla kluca
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        TItem Remove<TItem, TKey>(TKey key);

        /// <summary>
        /// Vrati <see cref="IEnumerable{TItem}"/> ktore splnaju podmienku
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <param name="predicate"></param>
        /// <returns></returns>
        IEnumerable<TItem> GetItems<TItem>(Predicate<TItem> predicate);

        /// <summary>
        /// Vykona akciu nad objektami ktore splnaju podmienku
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <param name="predicate"></param>
        /// <param name="action"></param>
        void ForEachAction<TItem>(Predicate<TItem> predicate, Action action);
    }
}
