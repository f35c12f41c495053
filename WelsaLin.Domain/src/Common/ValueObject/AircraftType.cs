/*
 * Describes an aircraft type as a cached entity with codes and an optional order byte, expiring a
 * day after its last update in pro configuration or five minutes after otherwise.
 */
using WelsaLin.Domain.Base;
using System;
using Newtonsoft.Json;
using Gardaria.Employee.Entities.Models;

namespace WelsaLin.Domain.Common.ValueObject
{
    public class AircraftType : BaseEntity
    {
        public short AircraftTypeCode { get; set; }

        public string IataCode { get; set; }

        public byte? AircraftOrder { get; set; }

        [JsonIgnore]
        public int MinutesToExpireData
        {
	        get
	        {
		        if (AppConfiguration.Instance.IsPro)
		        {
			        return 24 * 60;
		        }

		        return 5;
	        }
        }

        [JsonIgnore]
        public bool IsExpired => (LastUpdateUtc.AddMinutes(MinutesToExpireData) < DateTime.UtcNow);
    }
}
