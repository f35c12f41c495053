/*
 * Base for stored entities: Id is the SQLite primary key, LastUpdateUtc is set to the current UTC
 * time when the object is built, and IsNull is true while Id is null.
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace Gardaria.Employee.Entities.DataModel.Base
{
    /// <summary>
    /// Base entity
    /// </summary>
    public class BaseEntity
    {
        #region Constructors
        protected BaseEntity()
        {
            this.LastUpdateUtc = DateTime.UtcNow;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Row Key
        /// </summary>
        [Unique]
        [PrimaryKey]
        public virtual string Id { get; set; }

        public DateTime? LastUpdateUtc { get; set; }
        /// <summary>
        /// JsonIgnore keeps IsNull out of the JSON that Newtonsoft writes.
        /// </summary>
        [JsonIgnore]
        public virtual bool IsNull => (this.Id == null);
        #endregion
    }
}
