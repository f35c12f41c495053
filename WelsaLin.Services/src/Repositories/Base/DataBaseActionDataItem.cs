using WelsaLin.Domain.Base;

namespace WelsaLin.Services.Repositories.Base
{
    /// <summary>
    /// Represents a TEntity item that was sent to update/insert action
    /// </summary>
    public class DataBaseActionDataItem<T> where T : BaseEntity, new()
    {
        /// <summary>
        /// Undefined is only set by the private constructor; every factory method replaces it with
        /// Insert or Update, so a returned item never carries Undefined.
        /// </summary>
        public enum KnownDatabaseAction
        {
            Undefined,
            Insert,
            Update,
        }

        /// <summary>
        /// Create an instance of a result that was inserted with errors
        /// </summary>
        public static DataBaseActionDataItem<T> InsertWithErrors(T item)
        {
            // Result false here means the insert ran but SQLite reported a row count other than
            // one; a thrown insert gives no item at all from InsertAsync.
            return new DataBaseActionDataItem<T>()
            {
                Entity = item,
                Result = false,
                Action = KnownDatabaseAction.Insert
            };
        }

        /// <summary>
        /// Create an instance of a result that was inserted without errors
        /// </summary>
        public static DataBaseActionDataItem<T> InsertWithoutErrors(T item)
        {
            return new DataBaseActionDataItem<T>()
            {
                Entity = item,
                Result = true,
                Action = KnownDatabaseAction.Insert
            };
        }

        /// <summary>
        /// Create an instance of a result that was updated with errors
        /// </summary>
        public static DataBaseActionDataItem<T> UpdateWithErrors(T item)
        {
            return new DataBaseActionDataItem<T>()
            {
                Entity = item,
                Result = false,
                Action = KnownDatabaseAction.Update,
            };
        }

        /// <summary>
        /// Create an instance of a result that was updated without errors
        /// </summary>
        public static DataBaseActionDataItem<T> UpdateWithoutErrors(T item)
        {
            // Only UpdateAsync checks the row count; UpdateWithChildrenAsync uses this for any
            // call that did not throw.
            return new DataBaseActionDataItem<T>()
            {
                Entity = item,
                Result = true,
                Action = KnownDatabaseAction.Update
            };
        }

        /// <summary>
        /// Creates an instance of DataBaseActionDataItem
        /// </summary>
        private DataBaseActionDataItem()
        {
            // Defaults describe a failed, undefined action, so any field a factory forgets to set
            // reads as an error rather than a success.
            Result = false;
            Entity = default(T);
            Action = KnownDatabaseAction.Undefined;
        }

        /// <summary>
        /// An action that should be taken with an entity (insert or update)
        /// </summary>
        public KnownDatabaseAction Action { get; private set; }

        /// <summary>
        /// Tells if a task was succeeded or not.
        /// </summary>
        public bool Result { get; private set; }

        /// <summary>
        /// Gets a TEntity instance that was sent to either InsertAsync or Update async operations
        /// </summary>
        public T Entity { get; private set; }
    }
}
