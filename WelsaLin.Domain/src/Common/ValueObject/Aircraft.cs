/*
 * Describes an aircraft as a cached entity whose last update time decides whether it counts as
 * empty or expired. Its aircraft type is kept in a text blob column, and the expiry window depends
 * on the app's pro setting.
 */
using System;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using WelsaLin.Domain.Base;
using Gardaria.Employee.Entities.Models;

namespace WelsaLin.Domain.Common.ValueObject
{
    public class Aircraft : BaseEntity
    {
        public int AircraftId { get; set; }

        public string AircraftRegistrationId { get; set; }

        public int Category { get; set; }

        public short Capacity { get; set; }

        public int EquipmentType { get; set; }

        /// <summary>
        /// Gets or sets the aircraft type
        /// </summary>
        [TextBlob(nameof(TypeBlobbed))]
        public AircraftType Type { get; set; }

        /// <summary>
        /// Text column that the TextBlob attribute on Type serialises into; the attribute names
        /// this property, so renaming one breaks the pair.
        /// </summary>
        public string TypeBlobbed { get; set; }

        public static Aircraft Empty
        {
            get
            {
                // A default LastUpdateUtc is the empty marker that IsEmpty tests, and it also
                // makes IsExpired true.
                return new Aircraft() { LastUpdateUtc = default(DateTime) } ;
            }
        }

        [JsonIgnore]
        public bool IsEmpty => LastUpdateUtc.Equals(default(DateTime));


        [JsonIgnore]
        public int MinutesToExpireData
        {
	        get
	        {
		        // In pro the data lives one day (24*60 = 1440 minutes); otherwise it lives 5
		        // minutes.
		        if (AppConfiguration.Instance.IsPro)
		        {
			        return 24*60;
		        }

		        return 5;
	        }
        }

        [JsonIgnore]
        public bool IsExpired => (LastUpdateUtc.AddMinutes(MinutesToExpireData) < DateTime.UtcNow);
    }
}
