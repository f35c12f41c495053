/*
 * Defines crew rank records and a cached entity that stores a list of them in a text blob column.
 * RankType holds rank codes, a description and a cabin or technical value, plus four static code
 * strings; RankTypes wraps the list and reports emptiness and a fixed one-day expiry window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using WelsaLin.Domain.Base;
using SQLiteNetExtensions.Attributes;

namespace WelsaLin.Domain.Common.ValueObject
{
    public class RankType
    {
        /// <summary>
        /// These are static string fields, not consts, so any code can reassign them at run time.
        /// </summary>
        public static string Capitain = "CP";
        public static string FirstOfficer = "FC";
        public static string CabinChief = "JC";
        public static string CabinCrew = "TC";

        public string Id { get; set; }
        public int CrewRankTypeId { get; set; }
        public string RankCode { get; set; }
        public string RankCodeAIMS { get; set; }
        public string Description { get; set; }
        public int CabinOrTecnical { get; set; }
    }

    public class RankTypes : BaseEntity
    {
        public RankTypes()
        {
            RankTypesList = Enumerable.Empty<RankType>().ToList();
        }

        [TextBlob(nameof(RankTypesBlobbed))]
        public List<RankType> RankTypesList { get; set; }

        public string RankTypesBlobbed { get; set; }

        public static RankTypes Empty
        {
            get
            {
                return new RankTypes() { LastUpdateUtc = default(System.DateTime) };
            }
        }

        [JsonIgnore]
        public bool IsEmpty
        {
            get
            {
                // The null check covers a list set to null after construction, which the
                // constructor's empty list does not prevent.
                return RankTypesList == null || !RankTypesList.Any();
            }
        }

        [JsonIgnore]
        public int MinutesToExpireData
        {
            get
            {
                // One day (1440 minutes), with no pro setting involved.
                return 24 * 60;
            }
        }
    }
}
