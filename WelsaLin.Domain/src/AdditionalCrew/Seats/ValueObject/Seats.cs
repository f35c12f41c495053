/*
 * Holds seat numbers and seat letters as one SQLite entity whose two sequences are kept as text
 * blobs, and tells callers whether the data is empty or too old to use.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.Models;
using WelsaLin.Domain.Base;

namespace WelsaLin.Domain.AdditionalCrew.Seats.ValueObject
{
    public class Seats : BaseEntity
    {
        [TextBlob(nameof(SeatNumbersBlobbed))]
        public IEnumerable<int> SeatNumbers { get; set; }

        public string SeatNumbersBlobbed { get; set; }

        [TextBlob(nameof(SeatLettersBlobbed))]
        public IEnumerable<string> SeatLetters { get; set; }

        public string SeatLettersBlobbed { get; set; }

        /// <summary>
        /// Empty resets LastUpdateUtc to default after the constructor stamped the current time, so
        /// an Empty instance always reports IsExpired as true.
        /// </summary>
        public static Seats Empty => new Seats() { LastUpdateUtc = default, SeatNumbers = Enumerable.Empty<int>(), SeatLetters = Enumerable.Empty<string>() };

        [JsonIgnore]
        public bool IsEmpty => !SeatNumbers.Any() && !SeatLetters.Any();

        [JsonIgnore]
        public int MinutesToExpireData => AppConfiguration.Instance.IsPro ? 1440 : 5;

        [JsonIgnore]
        public bool IsExpired => LastUpdateUtc.AddMinutes(MinutesToExpireData) < System.DateTime.UtcNow;
    }
}
