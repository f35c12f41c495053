/*
 * Extra crew data keyed by a numeric CrewId, with the photo held as a string rather than bytes.
 */
using System;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class CrewAdditional 
    {
        public int CrewId { get; set; }
        public string Chequeo { get; set; }
        public string Rank { get; set; }
        public string Photo { get; set; }
        public string RankCrewId { 
            get {
                    // Joins rank and id for display, e.g. Rank "A" and CrewId 42 give "A - ID 42";
                    // a null or empty rank is returned as it is.
                    return !String.IsNullOrEmpty(this.Rank) ? 
                    $"{this.Rank} - ID {this.CrewId}" : this.Rank;
                }
            }
    }
}
