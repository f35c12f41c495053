/*
 * Base for stored entities: Id is the auto-incremented SQLite key, and the constructor stamps
 * LastUpdateUtc with the current UTC time.
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace WelsaLin.Domain.Base
{
    public class BaseEntity
    {
        public BaseEntity()
        {
            LastUpdateUtc = DateTime.UtcNow;
        }

        #region Atributes for sqlite

        [Unique]
        [PrimaryKey]
        [AutoIncrement]

        #endregion Atributes for sqlite
        public virtual int Id { get; set; }

        public DateTime LastUpdateUtc { get; set; }

        [JsonIgnore]
        public virtual bool IsNew => Id.Equals(0);

        [JsonIgnore]
        public virtual bool IsEmpty => IsNew;

        [JsonIgnore]
        public static BaseEntity EmptyEntity => new BaseEntity();
    }
}
