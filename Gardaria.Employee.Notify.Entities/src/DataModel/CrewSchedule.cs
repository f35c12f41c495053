/*
 * One stored schedule day for a crew member: activity date, optional check-in time, base, and a
 * list of category strings that TextBlob serializes into CategoriesBlobbed.
 */
using System;
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class CrewSchedule : NotifyBaseEntity
    {
        public DateTime ActivityDate { get; set; }
        public int CrewId { get; set; }
        public DateTime? CheckIn { get; set; }
        public string Base { get; set; }
        [TextBlob(nameof(CategoriesBlobbed))]
        public List<string> Categories   { get; set; }
        public string CategoriesBlobbed { get; set; }      
      
    }
}
