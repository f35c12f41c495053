/*
 * Caches the flight report form as one entity: a departure section, an arrival section and delay
 * categories, each saved through its own text blob column. Empty builds all three with empty
 * lists, IsEmpty is true when any part has nothing in it, and expiry depends on the pro setting.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using WelsaLin.Domain.Base;
using Gardaria.Employee.Entities.Models;
using System;

namespace WelsaLin.Domain.FlightReport.ValueObject.Questions
{
    public class FlightReportQuestions : BaseEntity
    {

        [TextBlob(nameof(DepartureSectionBlobbed))]
        public FlightReportFacilitySection DepartureSection { get; set; }

        /// <summary>
        /// Each object property needs the string column named in its TextBlob attribute, so the two
        /// must be renamed together.
        /// </summary>
        public string DepartureSectionBlobbed { get; set; }

        [TextBlob(nameof(ArrivalSectionBlobbed))]
        public FlightReportFacilitySection ArrivalSection { get; set; }

        public string ArrivalSectionBlobbed { get; set; }

        /// <summary>
        /// Gets or sets the list of categories for the delays
        /// </summary>
        [TextBlob(nameof(CategoriesBlobbed))]
        public List<Category> Categories { get; set; }

        public string CategoriesBlobbed { get; set; }

        public static FlightReportQuestions Empty
        {
            get
            {
                return new FlightReportQuestions
                    {
                        Categories = Enumerable.Empty<Category>().ToList(),
                        ArrivalSection = FlightReportFacilitySection.Empty,
                        DepartureSection = FlightReportFacilitySection.Empty
                    };
            }

        }

        [JsonIgnore]
        public bool IsEmpty => !Categories.Any() || DepartureSection.IsEmpty || ArrivalSection.IsEmpty;


        [JsonIgnore]
        public int MinutesToExpireData
        {
	        get
	        {
		        // In pro the cache lasts 1440 minutes; otherwise it expires 5 minutes after
		        // LastUpdateUtc.
		        if (AppConfiguration.Instance.IsPro)
		        {
			        return 24 * 60;
		        }

		        return 5;
	        }
        }

        [JsonIgnore]
        public bool IsExpired => LastUpdateUtc.AddMinutes(MinutesToExpireData) < DateTime.UtcNow;
    }
}
