/*
 * Stores the whole incident type list as one row. TextBlob serializes IncidentTypesList, with each
 * type's nested Incidents, into IncidentTypesBlobbed.
 */
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class IncidentTypes : NotifyBaseEntity
    {
        [TextBlob(nameof(IncidentTypesBlobbed))]
        public List<IncidentType> IncidentTypesList { get; set; }
        public string IncidentTypesBlobbed { get; set; }
    }
}
