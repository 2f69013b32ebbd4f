using MideZa.Core.Creation;
using MideZa.Core.Exceptions;
using MideZa.Core.Storage;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MideZa.Repositories
{
    public abstract class OrderedRepositoryBase<TId, TSortKey, TItem, TPoco, TDb, TIncludeOptions>
        : IOrderedRepository<TId, TSortKey, TItem, TPoco, TIncludeOptions>
        where TSortKey : struct
        where TPoco : class
        where TDb : DbContext
    {
        /// <summary>
        /// The mapper to map the POCO type into the result item
        /// </summary>
        protected readonly IMapper<TPoco, TItem> Mapper;

        protected abstract DbSet<TPoco> ItemSet { get; }

        protected TDb Db { get; }

        protected OrderedRepositoryBase(TDb db, IMapper<TPoco, TItem> mapper)
        {
            Db = db ?? throw new ArgumentNullException(nameof(db));
            Mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        }

        /// <summary>
        /// Gets an entity by id using the default include options
        /// </summary>
        /// <param name="id">Key of <typeparamref name="TPoco"/> instance to retrieve</param>
        /// <returns>The entity or null if no <typeparamref name="TPoco"/> with the given id exists</returns>
        public async Task<TItem> GetById(TId id)
        {
            return await GetById(id, default(TIncludeOptions)).ConfigureAwait(false);
        }
        
        /// <summary>
        /// Gets an entity by id
        /// </summary>
        /// <param name="id">Key of <typeparamref name="TPoco"/> instance to retrieve</param>
        /// <param name="includeOptions">Dependencies to include when retrieving the object</param>
        /// <returns>The entity or null if no <typeparamref name="TPoco"/> with the given id exists</returns>
        public async Task<TItem> GetById(TId id, TIncludeOptions includeOptions)
        {
            var poco = await GetItemByIdInternal(id, includeOptions).ConfigureAwait(false);
            return Mapper.Map(poco);
        }
        
       /// <summary>
       /// Checks whether a entity with the given ID exists.
       /// </summary>
       /// <param name="key">Key of entity to check for</param>
        public Task<bool> Exists(TId key)
        {
            return ExistsInternal(key);
        }
        
        /// <summary>
        /// Returns a result set containing all items in the data source.
        /// </summary>
        public Task<TItem[]> GetAll()
        {
            return GetAll(default(TIncludeOptions));
        }
        
        /// <summary>
        /// Returns a result set containing all items in the data source.
        /// </summary>
        /// <param name="includeOptions">Include identifier for dependencies</param>
        public async Task<TItem[]> GetAll(TIncludeOptions includeOptions)
        {
            var pocos = await OrderBy(Query(includeOptions))
                          .ToArrayAsync()
                          .ConfigureAwait(false);

            return Mapper.Map(pocos);
        }
        
        /// <summary>
        /// Creates a <typeparamref name="TPoco"/> in the data source.
        /// </summary>
        /// <param name="newPoco">The newPoco to create in the database</param>
        /// <returns>id of poco</returns>
        public async Task<TId> Create(TPoco newPoco)
        {
            if (newPoco == null)
            {
                throw new ArgumentNullException(nameof(newPoco));
            }

            ItemSet.Add(newPoco);

            try
            {
                await Db.SaveChangesAsync().ConfigureAwait(false);
            }
            catch (DbUpdateException e)
            {
                throw new InvalidOperationException("Unable to update database. See Inner Exception for details", e);
            }
            catch (RetryLimitExceededException e)
            {
                throw new InvalidOperationException("Unable to update database. See Inner Exception for details", e);
            }

            return GetPocoId(newPoco);
        }

        /// <summary>
        /// Updates an existing <typeparamref name="TPoco"/> in the data source.
        /// </summary>
        /// <param name="id">the id of the item to update</param>
        /// <param name="updateAction">action to perform on item</param>
        public async Task<bool> Update(TId id, Action<TPoco> updateAction)
        {
            if (updateAction == null)
            {
                throw new ArgumentNullException(nameof(updateAction));
            }

            await UpdateInternal(id, updateAction).ConfigureAwait(false);

            try
            {
                var changes = await Db.SaveChangesAsync().ConfigureAwait(false);
                return changes > 0;
            }
            catch (DbUpdateException e)
            {
                throw new InvalidOperationException("Unable to update database. See Inner Exception for details", e);
            }
            catch (RetryLimitExceededException e)
            {
                throw new InvalidOperationException("Unable to update database. See Inner Exception for details", e);
            }
        }

        /// <summary>
        /// Updates an existing <typeparamref name="TPoco"/> in the data source.
        /// </summary>
        /// <param name="id">the id of the item to update</param>
        /// <param name="includeOptions">Dependencies to include when retrieving the object</param>
        /// <param name="updateAction">action to perform on item</param>
        public async Task<bool> Update(TId id, TIncludeOptions includeOptions, Action<TPoco> updateAction)
        {
            if (updateAction == null)
            {
                throw new ArgumentNullException(nameof(updateAction));
            }

            await UpdateInternal(id, includeOptions, updateAction).ConfigureAwait(false);

            try
            {
                var changes = await Db.SaveChangesAsync().ConfigureAwait(false);
                return changes > 0;
            }
            catch (DbUpdateException e)
            {
                throw new InvalidOperationException("Unable to update database. See Inner Exception for details", e);
            }
            catch (RetryLimitExceededException e)
            {
                throw new InvalidOperationException("Unable to update database. See Inner Exception for details", e);
            }
        }
        
        /// <summary>
        /// Deletes the <typeparamref name="TPoco"/> with the given Id from the data source.
        /// </summary>
        /// <param name="id">id of the item to delete</param>
        public async Task<bool> Delete(TId id)
        {
            var result = await DeleteInternal(id).ConfigureAwait(false);
          
            if (result)
            {
                try
                {
                    var changes = await Db.SaveChangesAsync().ConfigureAwait(false);
                    result = changes > 0;
                }
                catch (DbUpdateException e)
                {
                    throw new InvalidOperationException("Unable to update database. See Inner Exception for details", e);
                }
                catch (RetryLimitExceededException e)
                {
                    throw new InvalidOperationException("Unable to update database. See Inner Exception for details", e);
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes all items that match the given condition from the data source.
        /// </summary>
        /// <param name="condition">a DB condition that defined what to be deleted</param>
        public async Task<bool> DeleteRange(Expression<Func<TPoco, bool>> condition)
        {
            var result = await DeleteRangeInternal(condition).ConfigureAwait(false);

            if (result)
            {
                try
                {
                    var changes = await Db.SaveChangesAsync().ConfigureAwait(false);
                    result = changes > 0;
                }
                catch (DbUpdateException e)
                {
                    throw new InvalidOperationException("Unable to update database. See Inner Exception for details", e);
                }
                catch (RetryLimitExceededException e)
                {
                    throw new InvalidOperationException("Unable to update database. See Inner Exception for details", e);
                }
                
            }

            return result;
        }
        
        protected abstract TId GetPocoId(TPoco poco);

        protected virtual async Task UpdateInternal(TId id, Action<TPoco> updateAction)
        {
            await UpdateInternal(id, default(TIncludeOptions), updateAction).ConfigureAwait(false);
        }

        protected async Task UpdateInternal(TId id, TIncludeOptions includeOptions, Action<TPoco> updateAction)
        {
            if (updateAction == null)
            {
                throw new ArgumentNullException(nameof(updateAction));
            }

            var poco = await GetItemByIdInternal(id, includeOptions).ConfigureAwait(false);

            if (poco == null)
            {
                throw new NotFoundException($"Unable to execute update request. No Entity with ID '{id}' was found");
            }

            updateAction(poco);
        }

        private async Task<bool> DeleteInternal(TId id)
        {
            var entity = await GetItemByIdInternal(id, default(TIncludeOptions)).ConfigureAwait(false);
            
            if (entity != null)
            {
                ItemSet.Remove(entity);
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Returns an array containing all items in the data source that match the given condition.
        /// </summary>
        /// <param name="condition">Filter condition</param>
        protected Task<TItem[]> GetAll(Expression<Func<TPoco, bool>> condition)
        {
            return GetAll(condition, default(TIncludeOptions));
        }
        
        /// <summary>
        /// Returns an array containing all items in the data source that match the given condition.
        /// </summary>
        /// <param name="condition">Filter condition</param>
        /// <param name="includeOptions">Include identifier for dependencies</param>
        protected async Task<TItem[]> GetAll(Expression<Func<TPoco, bool>> condition, TIncludeOptions includeOptions)
        {
            var filteredQuery = Query(includeOptions);
            
            if (condition != null)
            {
                filteredQuery = filteredQuery.Where(condition);
            }

            var pocos = await OrderBy(filteredQuery)
                .ToArrayAsync()
                .ConfigureAwait(false);

            return Mapper.Map(pocos);
        }
        
        /// <summary>
        /// Returns a result set containing a subset of items that match the given condition.
        /// </summary>
        /// <param name="condition">Filter condition</param>
        /// <param name="orderBy">The sorting of the results</param>
        /// <param name="direction">The sort order</param>
        /// <param name="count">The amount of items to return</param>
        /// <param name="offset">The item to start from</param>
        /// <param name="includeTotalCount">Whether or not to include the full collection item count in the TotalCount property of the result set</param>
        /// <param name="includeOptions">Include identifier for dependencies</param>
        protected async Task<ResultSet<TItem>> GetAll(Expression<Func<TPoco, bool>> condition, TSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount, TIncludeOptions includeOptions)
        {
            if (count <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(count), "should be greater than zero number");
            }

            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(offset), "should be non-negative number");
                
            }

            var filtered = Query(includeOptions);
            
            if (condition != null)
            {
                filtered = filtered.Where(condition);
            }

            var sorted = SortQuery(filtered, orderBy, direction);
            if (sorted == null)
            {
                throw new NotSupportedException("The implementation of SortQuery cannot return null.");
            }

            return await GetResultSet(sorted, count, offset, includeTotalCount).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns a result set containing a subset of items that match the given condition.
        /// </summary>
        /// <param name="orderBy">The sorting of the results</param>
        /// <param name="direction">The sort order</param>
        /// <param name="count">The amount of items to return</param>
        /// <param name="offset">The item to start from</param>
        /// <param name="includeTotalCount">Whether or not to include the full collection item count in the TotalCount property of the result set</param>
        /// <param name="includeOptions">Include identifier for dependencies</param>
        public Task<ResultSet<TItem>> GetAll(TSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount, TIncludeOptions includeOptions)
        {
            if (count <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(count), "should be greater than zero number");
            }

            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(offset), "should be non-negative number");

            }

            var filtered = Query(includeOptions);
            var sorted = SortQuery(filtered, orderBy, direction);
            var resultSet = GetResultSet(
                sorted,
                count,
                offset,
                includeTotalCount);

            return resultSet;
        }

        protected IOrderedQueryable<TPoco> GetOrderedQuery<T>(
            IQueryable<TPoco> query, 
            Expression<Func<TPoco, T>> keySelector,
            SortOrder direction)
        {
            switch(direction)
            {
                case SortOrder.Ascending:
                    return query.OrderBy(keySelector);
                
                default:
                    return query.OrderByDescending(keySelector);
            }
        }

        protected async Task<ResultSet<TItem>> GetResultSet(IOrderedQueryable<TPoco> orderedQuery, int count, int offset, bool includeTotalRowCount)
        {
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
            var result = await strategy.ExecuteInTransactionAsync(async cancellationToken =>
            {
                var items = await orderedQuery.Skip(offset)
                    .Take(count)
                    .ToArrayAsync(cancellationToken)
                    .ConfigureAwait(false);

                int? totalRowCount = null;
                if (includeTotalRowCount)
                {
                    totalRowCount = await orderedQuery.CountAsync(cancellationToken).ConfigureAwait(false);
                }

                return new ResultSet<TItem>(
                    Mapper.Map(items),
                    offset,
                    totalRowCount);
            }, cancellationToken => Task.FromResult(true)).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Order the given query, by default the query is returned unchanged
        /// </summary>
        /// <param name="query">current query</param>
        protected virtual IQueryable<TPoco> OrderBy(IQueryable<TPoco> query)
        {
            return query;
        }

        /// <summary>
        /// Sort the query by a specified sort key.
        /// </summary>
        /// <param name="query">current query</param>
        /// <param name="orderBy">sort key</param>
        /// <param name="direction">sort direction</param>
        protected abstract IOrderedQueryable<TPoco> SortQuery(IQueryable<TPoco> query, TSortKey orderBy, SortOrder direction);

        protected async Task<TPoco> GetItemByIdInternal(TId id, TIncludeOptions includeOptions)
        {
            return await Query(includeOptions, noTracking: false).SingleOrDefaultAsync(GetIdPredicate(id)).ConfigureAwait(false);
        }

        protected abstract Expression<Func<TPoco, bool>> GetIdPredicate(TId id);

        protected async Task<bool> ExistsInternal(TId id)
        {
            return await ItemSet.AnyAsync(GetIdPredicate(id)).ConfigureAwait(false);
        }

        protected IQueryable<TPoco> Query(TIncludeOptions includeOptions, bool noTracking = true)
        {
            var query = IncludeDependencies(includeOptions, ItemSet);
            return noTracking ? query.AsNoTracking() : query;
        }

        private Task<bool> DeleteRangeInternal(Expression<Func<TPoco, bool>> condition)
        {
            var filteredQuery = ItemSet.Where(condition);
            ItemSet.RemoveRange(filteredQuery);

            return Task.FromResult(filteredQuery.Any());
        }

        protected abstract IQueryable<TPoco> IncludeDependencies(TIncludeOptions includeOptions, IQueryable<TPoco> query);
    }

    public abstract class OrderedRepositoryBase<TId, TSortKey, TItem, TPoco, TDb>
        : OrderedRepositoryBase<
              TId
            , TSortKey
            , TItem
            , TPoco
            , TDb
            , bool
        >
        , IOrderedRepository<
              TId
            , TSortKey
            , TItem
            , TPoco
            , bool>
        where TSortKey: struct
        where TPoco: class
        where TDb: DbContext
    {
        protected OrderedRepositoryBase(TDb db, IMapper<TPoco, TItem> mapper)
            : base(db, mapper)
        {
        }

        protected abstract IQueryable<TPoco> IncludeDependencies(IQueryable<TPoco> query);

        protected sealed override IQueryable<TPoco> IncludeDependencies(bool includeDependencies, IQueryable<TPoco> query)
        {
            return includeDependencies ? IncludeDependencies(query) : query;
        }

        protected sealed override async Task UpdateInternal(TId id, Action<TPoco> updateAction)
        {
            await UpdateInternal(id, true, updateAction).ConfigureAwait(false);
        }
    }

    [Obsolete("ReadOnlyRepositoryBase is deprecated, please use RepositoryBase instead.")]
    public abstract class ReadOnlyRepositoryBase<TId, TItem, TPoco, TDb>
        : OrderedReadOnlyRepositoryBase<TId, EmptySortKeys, TItem, TPoco, TDb>
        where TPoco : class
        where TDb: DbContext
    {
        protected ReadOnlyRepositoryBase(TDb db, IMapper<TPoco, TItem> mapper)
            : base(db, mapper)
        {
        }

        protected override IOrderedQueryable<TPoco> SortQuery(IQueryable<TPoco> query, EmptySortKeys orderBy, SortOrder direction)
        {
            throw new NotSupportedException();
        }
    }

    public abstract class RepositoryBase<TId, TItem, TPoco, TDb, TIncludeOptions>
        : OrderedRepositoryBase<
            TId, 
            EmptySortKeys,
            TItem,
            TPoco,
            TDb,
            TIncludeOptions
        >
        where TPoco : class
        where TDb : DbContext
    {
        protected RepositoryBase(TDb db, IMapper<TPoco, TItem> mapper)
            : base(db, mapper)
        {
        }

        protected override IOrderedQueryable<TPoco> SortQuery(IQueryable<TPoco> query, EmptySortKeys orderBy, SortOrder direction)
        {
            throw new NotSupportedException();
        }
    }

    public abstract class RepositoryBase<TId, TItem, TPoco, TDb>
        : OrderedRepositoryBase<
            TId,
            EmptySortKeys,
            TItem,
            TPoco,
            TDb
        >
        where TPoco : class
        where TDb : DbContext
    {
        protected RepositoryBase(TDb db, IMapper<TPoco, TItem> mapper)
            : base(db, mapper)
        {
        }

        protected override IOrderedQueryable<TPoco> SortQuery(IQueryable<TPoco> query, EmptySortKeys orderBy, SortOrder direction)
        {
            throw new NotSupportedException();
        }
    }
}
