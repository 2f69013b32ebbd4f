using MideZa.Core.Creation;
using MideZa.Core.Storage;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace MideZa.Repositories
{
    /// <summary>
    /// A base class providing some rudimentary ordered, read-only repository operations.
    /// </summary>
    /// <typeparam name="TId">The type of the identifier.</typeparam>
    /// <typeparam name="TSortKey">The key type used for sorting</typeparam>
    /// <typeparam name="TItem">The type of the item.</typeparam>
    /// <typeparam name="TPoco">The internal model type in storage.</typeparam>
    /// <typeparam name="TDb">The type of the db.</typeparam>
    [Obsolete("OrderedReadOnlyRepositoryBase is deprecated, please use OrderedRepositoryBase instead.")]
    public abstract class OrderedReadOnlyRepositoryBase<TId, TSortKey, TItem, TPoco, TDb> : IOrderedReadOnlyRepository<TId, TSortKey, TItem>
        where TSortKey : struct
        where TPoco : class
        where TDb : DbContext
    {
        /// <summary>
        /// The mapper initialized to map to the item instance.
        /// </summary>
        protected readonly IMapper<TPoco, TItem> Mapper;

        /// <summary>
        /// Easy access to our db instance.
        /// </summary>
        protected TDb Db { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderedReadOnlyRepositoryBase{TId, TSortKey, TItem, TPoco, TDb}"/> class.
        /// </summary>
        /// <param name="db">The database.</param>
        /// <param name="mapper">The mapper.</param>
        protected OrderedReadOnlyRepositoryBase(
            TDb db,
            IMapper<TPoco, TItem> mapper)
        {

            if (db == null)
            {
                throw new ArgumentNullException(nameof(db));
            }

            if (mapper == null)
            {
                throw new ArgumentNullException(nameof(mapper));
            }

            Db = db;
            Mapper = mapper;
        }
        /// <summary>
        /// Gets the item set.
        /// </summary>
        /// <value>The item set.</value>
        protected abstract DbSet<TPoco> ItemSet { get; }
        /// <summary>
        /// Sorts the query based on the provided SortOption parameter.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="orderBy">The order by field.</param>
        /// <param name="direction">The sorting direction.</param>
        /// <returns>The sorted data.</returns>
        protected abstract IOrderedQueryable<TPoco> SortQuery(IQueryable<TPoco> query, TSortKey orderBy, SortOrder direction);
        /// <summary>
        /// Gets the id predicate.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>The expression.</returns>
        protected abstract Expression<Func<TPoco, bool>> GetIdPredicate(TId id);

        /// <summary>
        /// Gets the by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>The item.</returns>
        public async Task<TItem> GetById(TId id)
        {
            return await GetById(id, includeDependencies: false)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="includeDependencies">Indicates whether dependencies should be included.</param>
        /// <returns>The mapped entity.</returns>
        public async Task<TItem> GetById(TId id, bool includeDependencies)
        {
            var item = await GetItemByIdInternal(id, includeDependencies)
                .ConfigureAwait(false);

            return Mapper.Map(item);
        }

        /// <summary>
        /// Exists the specified id.
        /// </summary>
        /// <param name="key">The identifier.</param>
        /// <returns>True/False.</returns>
        public async Task<bool> Exists(TId key)
        {
            return await ExistsInternal(key)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Gets all items.
        /// </summary>
        /// <returns>Item[].</returns>
        public async Task<TItem[]> GetAll()
        {
            return await GetAll(includeDependencies: false)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <param name="includeDependencies">if set to <c>true</c> [include dependencies].</param>
        /// <returns>TItem[].</returns>
        public async Task<TItem[]> GetAll(bool includeDependencies)
        {
            return await GetAll(null, includeDependencies)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Gets all items that are matching the provided condition.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <returns>The mapped entities.</returns>
        protected async Task<TItem[]> GetAll(Expression<Func<TPoco, bool>> condition)
        {
            return await GetAll(condition, false)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Gets all items that are matching the provided condition.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <param name="includeDependencies">Indicates whether dependencies should be included</param>
        /// <returns>The mapped entities.</returns>
        protected async Task<TItem[]> GetAll(Expression<Func<TPoco, bool>> condition, bool includeDependencies)
        {
            var query = Query(includeDependencies);

            if (condition != null)
            {
                query = query.Where(condition);
            }

            var items = await OrderBy(query)
                .ToArrayAsync()
                .ConfigureAwait(false);
            return Mapper.Map(items);
        }

        /// <summary>
        /// Gets all items that are matching the provided parameters.
        /// </summary>
        /// <param name="condition">The filter condition.</param>
        /// <param name="orderBy">The order by field.</param>
        /// <param name="direction">The sorting direction.</param>
        /// <param name="count">The number of items wished to retrieve.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="includeTotalCount">if set to <c>true</c>, the total item count property of the result contains
        /// the total matching items count. If not, the property will contain <c>null</c> after execution.</param>
        /// <param name="includeDependencies">
        /// if set to <c>true</c> dependencies are included, so related entities are also loaded.
        /// </param>
        /// <returns>The mapped entities.</returns>
        protected async Task<ResultSet<TItem>> GetAll(
            Expression<Func<TPoco, bool>> condition,
            TSortKey orderBy,
            SortOrder direction,
            int count,
            int offset,
            bool includeTotalCount,
            bool includeDependencies)
        {
            if (count <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(count), "should be greater than zero number");
            }

            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(offset), "should be non-negative number");
            }

            var query = Query(includeDependencies);

            if (condition != null)
            {
                query = query.Where(condition);
            }

            var orderedQuery = SortQuery(query, orderBy, direction);

            if (orderedQuery == null)
            {
                throw new NotSupportedException("The implementation of SortQuery cannot return null.");
            }

            return await GetResultSet(orderedQuery, count, offset, includeTotalCount)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Gets all items across the whole set matching the parameters.
        /// </summary>          
        /// <param name="orderBy">The order by field.</param>
        /// <param name="direction">The sorting direction.</param>
        /// <param name="count">The number of items wished to retrieve.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="includeTotalCount">Includes the total item count property of the result to contain
        /// the total matching items count.</param>
        /// <param name="includeDependencies">
        /// if set to <c>true</c> dependencies are included, so related entities are also loaded.
        /// </param>
        public Task<ResultSet<TItem>> GetAll(TSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount, bool includeDependencies)
        {
            if (count <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(count), "should be greater than zero number");
            }

            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(offset), "should be non-negative number");
            }

            var query = Query(includeDependencies);
            var orderedQuery = SortQuery(query, orderBy, direction);
            return GetResultSet(orderedQuery, count, offset, includeTotalCount);
        }

        /// <summary>
        /// Gets the ordered query base.
        /// </summary>
        /// <typeparam name="T">The type of the t.</typeparam>
        /// <param name="query">The query.</param>
        /// <param name="keySelector">The key selector.</param>
        /// <param name="direction">The direction.</param>
        /// <returns>IOrderedQueryable&lt;TPoco&gt;.</returns>
        protected IOrderedQueryable<TPoco> GetOrderedQuery<T>(IQueryable<TPoco> query,
            Expression<Func<TPoco, T>> keySelector, SortOrder direction)
        {
            return direction != SortOrder.Ascending ? query.OrderByDescending(keySelector) : query.OrderBy(keySelector);
        }

        /// <summary>
        /// Gets the result set.
        /// </summary>
        /// <param name="orderedQuery">The ordered query.</param>
        /// <param name="count">The count.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="includeTotalRowCount">if set to <c>true</c> [include total row count].</param>
        /// <returns>ResultSet&lt;TItem&gt;.</returns>
        /// <exception cref="System.ArgumentNullException">orderedQuery</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// count - should be greater than zero number
        /// or
        /// offset - should be non-negative number
        /// </exception>
        /// <exception cref="System.NotSupportedException">You can only apply paging to a sorted query.</exception>
        protected async Task<ResultSet<TItem>> GetResultSet(IOrderedQueryable<TPoco> orderedQuery, int count, int offset, bool includeTotalRowCount)
        {
            ResultSet<TItem> CreateResultSet(TPoco[] items, int? totalCount) => new ResultSet<TItem>(Mapper.Map(items), offset, totalCount);

            if (orderedQuery == null)
            {
                throw new ArgumentNullException(nameof(orderedQuery));
            }

            if (orderedQuery.Expression.Type != typeof(IOrderedQueryable<TPoco>))
            {
                throw new NotSupportedException("You can only apply paging to a sorted query.");
            }

            if (count <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(count), "should be greater than zero number");
            }

            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(offset), "should be non-negative number");
            }

            var strategy = Db.Database.CreateExecutionStrategy();
            return await strategy.ExecuteInTransactionAsync(
                async (CancellationToken cancellationToken) =>
                {
                    var items = await orderedQuery
                        .Skip(offset)
                        .Take(count)
                        .ToArrayAsync(cancellationToken)
                        .ConfigureAwait(false);

                    var totalCount = includeTotalRowCount
                        ? await orderedQuery.CountAsync(cancellationToken).ConfigureAwait(false)
                        : (int?)null;

                    return CreateResultSet(items, totalCount);
                },
                (CancellationToken cancellationToken) => Task.FromResult(true)).ConfigureAwait(false);
        }

        /// <summary>
        /// Orders the by.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>IOrderedQueryable&lt;TEntity&gt;.</returns>
        protected virtual IQueryable<TPoco> OrderBy(IQueryable<TPoco> query)
        {
            return query;
        }

        /// <summary>
        /// Get the Item with the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="includeDependencies">if set to <c>true</c> [include dependencies].</param>
        /// <returns>The item or null if not found.</returns>
        protected async Task<TPoco> GetItemByIdInternal(TId id, bool includeDependencies)
        {
            var query = Query(includeDependencies, noTracking: false);

            return await query.SingleOrDefaultAsync(GetIdPredicate(id)).ConfigureAwait(false);
        }

        /// <summary>
        /// Just here to  make checks on each definition
        /// easier.         
        /// </summary>
        /// <param name="includeDependencies">if set to <c>true</c> dependencies are included.</param>
        /// <param name="noTracking">if set to <c>true</c> the entities are not tracked.</param>
        /// <returns>The query.</returns>
        protected IQueryable<TPoco> Query(bool includeDependencies, bool noTracking = true)
        {
            IQueryable<TPoco> query = !includeDependencies ? ItemSet : IncludeDependencies(ItemSet);

            if (noTracking)
            {
                return query.AsNoTracking();
            }

            return query;
        }
        /// <summary>
        /// Includes reference and collection navigation properties.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>IQueryable&lt;TPoco&gt;.</returns>
        protected abstract IQueryable<TPoco> IncludeDependencies(IQueryable<TPoco> query);

        /// <summary>
        /// Exists the internal.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>true/false</returns>
        protected async Task<bool> ExistsInternal(TId id)
        {
            return await ItemSet.AnyAsync(GetIdPredicate(id)).ConfigureAwait(false);
        }
    }
}
