/*
 * Gives one SQLite table per entity type a set of asynchronous create, read, update and delete
 * operations, with the table created when the repository is constructed. Apart from the
 * constructor, calls to the connection are made inside try blocks, so their exceptions come back
 * as error OperationResult values rather than being thrown. Inserts and updates describe each
 * entity's outcome as a DataBaseActionDataItem. A row count other than one marks that item as
 * failed while the call itself still succeeds. The insert-or-update methods first look the entity
 * up and then route to the matching insert or update method. The batch methods gather the per-item
 * outcomes into a DataBaseActionDataCollection.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Collections.Generic;

using SQLite;

using MvvmCross;

using WelsaLin.Domain.Base;
using WelsaLin.CrossCutting.ComponentModel;

using Gardaria.Employee.DL.Platform;

using SQLiteNetExtensionsAsync.Extensions;

namespace WelsaLin.Services.Repositories.Base
{
    /// <summary>
    /// TEntity needs a parameterless constructor because the lookup methods return a newly built
    /// empty entity when no row matches.
    /// </summary>
    public class SqLiteRepository<TEntity> where TEntity : BaseEntity, new()
    {
        /// <summary>
        /// Resolved once per repository instance, and each operation asks it for an async
        /// connection at the moment the operation runs.
        /// </summary>
        protected readonly ISqliteConnectionFactory Factory;

        public SqLiteRepository()
        {           
            // The factory is taken from the MvvmCross container here rather than passed in, so it
            // must already be registered when any repository is constructed.
            Factory = Mvx.IoCProvider.Resolve<ISqliteConnectionFactory>();
            // Waited for, so the table exists before the repository's first query runs.
            Factory.GetAsyncConnection().CreateTableAsync<TEntity>().Wait();
        }

        public async Task<OperationResult<bool>> DeleteAsync(TEntity item)
        {
            try
            {
                // sqlite-net returns the number of rows deleted, matched by the entity's primary
                // key.
                var result = await Factory.GetAsyncConnection().DeleteAsync(item);
                // Success(false) means the call ran but removed nothing. For example, an item that
                // is not in the table gives 0 rows and a false result, not an error.
                return OperationResult<bool>.Success(result.Equals(1));
            }
            catch (Exception ex)
            {
                return OperationResult<bool>.Error(ex);
            }
        }

        public async Task<OperationResult<bool>> DeleteAllAsync()
        {
            // This uses the parameterless overload, so the entities are loaded with recursive
            // relationship loading before they are deleted.
            var loadResult = await GetAllWithChildrenAsync();
            if (!loadResult.IsSuccess)
            {
                return OperationResult<bool>.Error(errors: loadResult.Errors);
            }

            var entities = loadResult.Data;
            // An empty table short-circuits to Success(false) without a delete call, so false here
            // means there was nothing to delete rather than a failure.
            if (!entities.Any())
            {
                return OperationResult<bool>.Success(false);
            }

            try
            {
                // With recursive set to false, only these rows are deleted and not the related
                // children that were loaded with them.
                await Factory.GetAsyncConnection().DeleteAllAsync(entities, false);
                return OperationResult<bool>.Success(true);
            }
            catch (Exception ex)
            {
                return OperationResult<bool>.Error(ex);
            }
        }

        /// <summary>
        /// Unlike DeleteAllAsync, the items are not loaded or checked first, and the result is true
        /// whenever the delete call does not throw.
        /// </summary>
        public virtual async Task<OperationResult<bool>> DeleteAllIdsAsync(IEnumerable<TEntity> items)
        {
            try
            {
                await Factory.GetAsyncConnection().DeleteAllAsync(items, false);
                return OperationResult<bool>.Success(true);
            }
            catch (Exception ex)
            {
                return OperationResult<bool>.Error(ex);
            }
        }

        /// <summary>
        /// Drop a table
        /// </summary>
        /// <returns>An operation result</returns>
        public async Task<OperationResult<bool>> DropTableAsync()
        {
            try
            {
                // This class creates the table only in its constructor, so after a drop this
                // instance's later operations act on a missing table.
                await Factory.GetAsyncConnection().DropTableAsync<TEntity>();
                return OperationResult<bool>.Success(true);
            }
            catch (Exception ex)
            {
                return OperationResult<bool>.Error(ex);
            }
        }

        /// <summary>
        /// Executes a query
        /// </summary>
        public async Task<OperationResult<int>> ExecuteQueryAsync(string sql, params object[] args)
        {
            try
            {
                // The value is the number of rows the statement changed, and args bind to the
                // statement's placeholders in order.
                return OperationResult<int>.Success(await Factory.GetAsyncConnection().ExecuteAsync(sql, args));
            }
            catch (Exception ex)
            {
                return OperationResult<int>.Error(ex);
            }
        }

        /// <summary>
        /// Executes scalar query taking just 1 value and returning it as a T
        /// </summary>
        public async Task<OperationResult<T>> ExecuteScalarQueryAsync<T>(string sql, params object[] args)
        {
            try
            {
                // Only the first column of the first row is read and converted to T.
                return OperationResult<T>.Success(await Factory.GetAsyncConnection().ExecuteScalarAsync<T>(sql, args));
            }
            catch (Exception ex)
            {
                return OperationResult<T>.Error(ex);
            }
        }
        
        public async Task<OperationResult<TEntity>> GetAsync(int id)
        {
            try
            {
                // FindAsync looks the entity up by primary key and gives null when no row has that
                // key.
                var result = (await Factory.GetAsyncConnection().FindAsync<TEntity>(id));
                // A miss is reported as success carrying a new TEntity, not null.
                // InsertOrUpdateWithChildrenAsync relies on this Data to choose between insert and
                // update.
                if (result == null)
                {
                    // returning Success and Empty
                    return OperationResult<TEntity>.Success(new TEntity());
                }
                else
                {
                    return OperationResult<TEntity>.Success(result);
                }
            }
            catch (Exception ex)
            {
                return OperationResult<TEntity>.Error(ex);
            }
        }

        /// <summary>
        /// Gets an entity by id
        /// </summary>
        public async Task<OperationResult<TEntity>> GetWithChildrenAsync(string id)
        {
            try
            {
                // The key is passed on as given, and recursive: false loads only the entity's
                // direct relationships.
                var result = await Factory.GetAsyncConnection().FindWithChildrenAsync<TEntity>(id, recursive: false);
                if (result == null)
                {
                    // returning Success and Empty
                    return OperationResult<TEntity>.Success(new TEntity());
                }
                else
                {
                    return OperationResult<TEntity>.Success(result);
                }
            }
            catch (Exception ex)
            {
                return OperationResult<TEntity>.Error(ex);
            }
        }

        /// <summary>
        /// Get all Entities of TEntity with children
        /// </summary>
        public async Task<OperationResult<IEnumerable<TEntity>>> GetAllWithChildrenAsync()
        {
            // The named arguments select the two-parameter overload. With no arguments, C# would
            // resolve the call to this parameterless method itself. This path loads recursively,
            // while the other overload defaults to non-recursive.
            return await GetAllWithChildrenAsync(filter: null, recursive: true);
        }

        /// <summary>
        /// A null filter loads every row, and recursive defaults to false here, unlike the
        /// parameterless overload.
        /// </summary>
        public async Task<OperationResult<IEnumerable<TEntity>>> GetAllWithChildrenAsync(Expression<Func<TEntity, bool>> filter = null, bool recursive = false)
        {
            try
            {
                var result = await Factory.GetAsyncConnection().GetAllWithChildrenAsync<TEntity>(filter, recursive);
                // A null list is turned into an empty list, so callers such as DeleteAllAsync can
                // enumerate Data without a null check.
                if (result == null)
                {
                    // returning Success and Empty
                    return OperationResult<IEnumerable<TEntity>>.Success(new List<TEntity>());
                }
                else
                {
                    return OperationResult<IEnumerable<TEntity>>.Success(result);
                }
            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<TEntity>>.Error(ex);
            }
        }

        public async Task<OperationResult<int>> GetItemsCountAsync()
        {
            try
            {
                // Counts the table's rows in the database without loading the entities.
                int result = await Factory.GetAsyncConnection().Table<TEntity>().CountAsync();
                return OperationResult<int>.Success(result);
            }
            catch (Exception ex)
            {
                return OperationResult<int>.Error(ex);
            }
        }

        /// <summary>
        /// Try to insert an item into the repository
        /// </summary>
        public async Task<OperationResult<DataBaseActionDataItem<TEntity>>> InsertAsync(TEntity item)
        {
            try
            {
                // sqlite-net returns the number of rows added.
                var flag = await Factory.GetAsyncConnection().InsertAsync(item);
                // A count other than 1 still yields Success, but with an item whose Result is
                // false. Callers must check Data.Result, or HasErrors on a collection, as well as
                // IsSuccess.
                return OperationResult<DataBaseActionDataItem<TEntity>>.Success(flag.Equals(1)
                    ? DataBaseActionDataItem<TEntity>.InsertWithoutErrors(item)
                    : DataBaseActionDataItem<TEntity>.InsertWithErrors(item)
                );
            }
            catch (Exception ex)
            {
                return OperationResult<DataBaseActionDataItem<TEntity>>.Error(ex);
            }
        }

        /// <summary>
        /// Try to insert if Id missing or perform an update operation on an existing entity
        /// </summary>
        public async Task<OperationResult<DataBaseActionDataItem<TEntity>>> InsertOrUpdateAsync(TEntity item)
        {
            try
            {
                // Existence is decided only by matching Id. An item whose Id no stored row has is
                // inserted, even when that Id is set.
                var entity = await Factory.GetAsyncConnection().Table<TEntity>().FirstOrDefaultAsync(itm => itm.Id == item.Id);
                if (entity == null)
                {
                    // InsertAsync and UpdateAsync catch their own exceptions, so the catch below
                    // only receives failures of the lookup query.
                    return await InsertAsync(item);
                }
                return await UpdateAsync(item);
            }
            catch (Exception ex)
            {
                return OperationResult<DataBaseActionDataItem<TEntity>>.Error(ex);
            }
        }

        /// <summary>
        /// Try to perform an insert-or-update operation on all the specified items
        /// </summary>
        public async Task<OperationResult<DataBaseActionDataCollection<TEntity>>> InsertOrUpdateAllAsync(IEnumerable<TEntity> items)
        {
            var collection = new DataBaseActionDataCollection<TEntity>();
            var errors = new List<ErrorResult>();
            // Every item is tried. HasErrors sees the row-count failures; the errors of items whose
            // call failed are kept, and any of them makes the outer result an error.
            foreach (var item in items)
            {
                var result = await InsertOrUpdateAsync(item);
                if (result.IsSuccess)
                {
                    collection.Add(result.Data);
                }
                else
                {
                    errors.AddRange(result.Errors);
                }
            }
            // A single failed call discards the whole collection, so the outcomes of items that
            // did succeed are not returned either.
            return errors.Any()
                ? OperationResult<DataBaseActionDataCollection<TEntity>>.Error(errors)
                : OperationResult<DataBaseActionDataCollection<TEntity>>.Success(collection);
        }
        
        /// <summary>
        /// Insert a TEntity and all it's children to a database
        /// </summary>
        public async Task<OperationResult<DataBaseActionDataItem<TEntity>>> InsertOrUpdateWithChildrenAsync(TEntity item)
        {
            // GetAsync is keyed by the integer Id and returns a non-null entity whenever it
            // succeeds.
            var entity = await GetAsync(item.Id);
            if (!entity.IsSuccess)
            {
                return OperationResult<DataBaseActionDataItem<TEntity>>.Error(errors: entity.Errors);
            }

            // For a missing row, Data is a freshly constructed TEntity, so the branch then depends
            // on what IsNew reports for a new instance.
            return entity.Data.IsNew
                ? await InsertWithChildrenAsync(item)
                : await UpdateWithChildrenAsync(item);
        }

        /// <summary>
        /// Try to perform an insert-or-update operation on all the specified items
        /// </summary>
        public async Task<OperationResult<DataBaseActionDataCollection<TEntity>>> InsertOrUpdateAllWithChildrenAsync(IEnumerable<TEntity> items)
        {
            var collection = new DataBaseActionDataCollection<TEntity>();
            var errors = new List<ErrorResult>();
            foreach (var item in items)
            {
                // As in InsertOrUpdateAllAsync, the errors of failed items (a failed write's carry
                // its error item as additional data) make the outer result an error.
                var result = await InsertOrUpdateWithChildrenAsync(item);
                if (result.IsSuccess)
                {
                    collection.Add(result.Data);
                }
                else
                {
                    errors.AddRange(result.Errors);
                }
            }
            // The same rule as in InsertOrUpdateAllAsync applies: any error returns the errors and
            // drops the collected successes.
            return errors.Any()
                ? OperationResult<DataBaseActionDataCollection<TEntity>>.Error(errors)
                : OperationResult<DataBaseActionDataCollection<TEntity>>.Success(collection);
        }

        /// <summary>
        /// Insert an entity with all it's children
        /// </summary>
        public async Task<OperationResult<DataBaseActionDataItem<TEntity>>> InsertWithChildrenAsync(TEntity item)
        {
            try
            {
                // No row count is returned here, so success is assumed whenever the call does not
                // throw.
                await Factory.GetAsyncConnection().InsertWithChildrenAsync(item);
                return OperationResult<DataBaseActionDataItem<TEntity>>.Success(
                    DataBaseActionDataItem<TEntity>.InsertWithoutErrors(item));
            }
            catch (Exception ex)
            {
                // The failed item is attached as additional data, so a caller holding only the
                // error result can still tell which entity and action failed.
                return OperationResult<DataBaseActionDataItem<TEntity>>.Error(ex)
                    .WithAdditionalData(DataBaseActionDataItem<TEntity>.InsertWithErrors(item));
            }
        }

        /// <summary>
        /// Try to update a item in the repository, item should already exists in the repository
        /// </summary>
        public async Task<OperationResult<DataBaseActionDataItem<TEntity>>> UpdateAsync(TEntity item)
        {
            try
            {
                // UpdateAsync matches the row by primary key and returns the number of rows
                // updated. An item that is not stored gives 0 rows and therefore a successful
                // result carrying an error item.
                var result = await Factory.GetAsyncConnection().UpdateAsync(item);
                return OperationResult<DataBaseActionDataItem<TEntity>>.Success(
                    result.Equals(1)
                    ? DataBaseActionDataItem<TEntity>.UpdateWithoutErrors(item)
                    : DataBaseActionDataItem<TEntity>.UpdateWithErrors(item));
            }
            catch (Exception ex)
            {
                return OperationResult<DataBaseActionDataItem<TEntity>>.Error(ex);
            }
        }

        /// <summary>
        /// Update a TEntity and all it's children
        /// </summary>
        public async Task<OperationResult<DataBaseActionDataItem<TEntity>>> UpdateWithChildrenAsync(TEntity item)
        {
            try
            {
                // This writes the entity and then its relationships, and as in
                // InsertWithChildrenAsync only an exception counts as a failure.
                await Factory.GetAsyncConnection().UpdateWithChildrenAsync(item);
                return OperationResult<DataBaseActionDataItem<TEntity>>.Success(
                    DataBaseActionDataItem<TEntity>.UpdateWithoutErrors(item));
            }
            catch (Exception ex)
            {
                return OperationResult<DataBaseActionDataItem<TEntity>>
                    .Error(ex)                    
                    .WithAdditionalData(DataBaseActionDataItem<TEntity>.UpdateWithErrors(item));
            }
        }

        /// <summary>
        /// Finds an entity by predicate
        /// </summary>
        public async Task<OperationResult<TEntity>> FindAsync(Expression predicate)
        {
            try
            {
                // The throw happens inside the try, so a null predicate also comes back as an
                // error result instead of escaping.
                if (predicate == null)
                throw new ArgumentNullException("predicate");

                // The predicate's lambda body is compared with true and rebuilt over the lambda's
                // own parameter; a predicate that is not a lambda over TEntity comes back as an
                // error result.
                ParameterExpression param = (predicate as LambdaExpression).Parameters.Single();
                Expression left = (predicate as LambdaExpression).Body;

                var right = Expression.Constant(true);
                // Comparing with the constant true needs a bool-typed body. For any other type,
                // Expression.Equal throws and the catch turns that into an error.
                Expression predicateBody = Expression.Equal(left, right);

                Expression<Func<TEntity, bool>> localPredicate = Expression.Lambda<Func<TEntity, bool>>(predicateBody, param);


                // FirstOrDefaultAsync gives null when no row matches. Unlike GetAsync, that null
                // is passed back inside a successful result.
                TEntity item = await Factory.GetAsyncConnection().Table<TEntity>().Where(localPredicate).FirstOrDefaultAsync();
                
                return OperationResult<TEntity>.Success(item);
            }
            catch (Exception exp)
            {
                return OperationResult<TEntity>.Error(exp);
            }
        }
    }
}
