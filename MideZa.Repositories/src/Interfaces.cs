using MideZa.Core.Storage;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MideZa.Repositories
{
    /// <summary>
    /// The replacement takes a TIncludeOptions value where this interface takes a bool
    /// includeDependencies flag, and it adds create, update and delete methods.
    /// </summary>
    [Obsolete("IOrderedReadOnlyRepository is deprecated, please use IOrderedRepository instead.")]
    public interface IOrderedReadOnlyRepository<in TId, in TSortKey, TItem>
    {
        /// <summary>
        /// Gets all items in the data source
        /// </summary>
        Task<TItem[]> GetAll();

        /// <summary>
        /// Gets all items in the data source
        /// </summary>
        /// <param name="includeDependencies">Whether or not to include dependencies when retrieving the items</param>
        Task<TItem[]> GetAll(bool includeDependencies);

        /// <summary>
        /// Gets a subset of items in the data source sorted by a given property
        /// </summary>
        /// <param name="orderBy">The sorting of the results</param>
        /// <param name="direction">The sort order</param>
        /// <param name="count">The amount of results to retrieve</param>
        /// <param name="offset">The item to start from</param>
        /// <param name="includeTotalCount">Whether or not to include the full collection item count in the TotalCount property of the result set</param>
        /// <param name="includeDependencies">Whether or not to include dependencies when retrieving the items</param>
        Task<ResultSet<TItem>> GetAll(TSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount, bool includeDependencies);

        /// <summary>
        /// Gets an entity by id
        /// </summary>
        /// <param name="id">Key of <typeparamref name="TItem" /></param>
        /// <returns>
        /// The entity or null if no <typeparamref name="TItem"/> with the given id exists
        /// </returns>
        Task<TItem> GetById(TId id);

        /// <summary>
        /// Gets an entity by id
        /// </summary>
        /// <param name="id">Key of <typeparamref name="TItem" /></param>
        /// <param name="includeDependencies">Whether or not to include dependencies when retrieving the item</param>
        /// <returns>
        /// The entity or null if no <typeparamref name="TItem"/> with the given id exists
        /// </returns>
        Task<TItem> GetById(TId id, bool includeDependencies);

        /// <summary>
        /// Checks whether a entity with the given ID exists.
        /// </summary>
        /// <param name="key">Key of entity to check for</param>
        Task<bool> Exists(TId key);
    }

    /// <summary>
    /// TId has no in modifier, unlike in the older interface, because Create returns it inside
    /// Task&lt;TId&gt;, and marking it in would not compile. TSortKey and TIncludeOptions appear
    /// only as inputs, so they can stay contravariant.
    /// </summary>
    public interface IOrderedRepository<
          TId
        , in TSortKey
        , TItem
        , TPoco
        , in TIncludeOptions
        >
    {
        Task<TItem[]> GetAll();

        Task<TItem[]> GetAll(TIncludeOptions includeOptions);

        Task<ResultSet<TItem>> GetAll(TSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount, TIncludeOptions includeOptions);

        Task<TItem> GetById(TId id);

        Task<TItem> GetById(TId id, TIncludeOptions includeOptions);

        Task<bool> Exists(TId key);

        Task<TId> Create(TPoco newItem);

        /// <summary>
        /// Writes change a TPoco through a callback, while reads return TItem.
        /// </summary>
        Task<bool> Update(TId id, Action<TPoco> updateAction);

        Task<bool> Update(TId id, TIncludeOptions includeOptions, Action<TPoco> updateAction);

        Task<bool> Delete(TId id);

        /// <summary>
        /// The condition is an expression tree, so callers must pass an expression-bodied lambda; a
        /// lambda with a statement body will not convert.
        /// </summary>
        Task<bool> DeleteRange(Expression<Func<TPoco, bool>> condition);
    }
}
