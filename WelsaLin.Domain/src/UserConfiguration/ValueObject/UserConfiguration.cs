using System;
using Newtonsoft.Json;
using WelsaLin.Domain.Base;

namespace WelsaLin.Domain.UserConfiguration.ValueObject
{
    /// <summary>
    /// One stored user setting: its key (the description of a <see cref="UserConfigurations"/>
    /// entry) and its value as an integer, e.g. a <c>CalendarTimeZone</c>.
    /// </summary>
    public class UserConfiguration : BaseEntity
    {
        public string Name { get; set; }

        public int Value { get; set; }

        /// <summary>
        /// A setting without a key, returned when none is stored.
        /// </summary>
        public static UserConfiguration Empty => new UserConfiguration { LastUpdateUtc = default };

        [JsonIgnore]
        public override bool IsEmpty => string.IsNullOrEmpty(Name);

        /// <summary>
        /// The value as the enum it stores.
        /// </summary>
        public T GetValue<T>()
            where T : struct, Enum
        {
            return (T)Enum.ToObject(typeof(T), Value);
        }
    }
}
