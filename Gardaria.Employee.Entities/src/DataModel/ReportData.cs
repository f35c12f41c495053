/*
 * Stores a finished report submission for sync: report id, login, finish time and field results,
 * whose property carries both a TextBlob into Data and a one-to-many link.
 */
using System;
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Entities.DataModel
{
    public class ReportData : SyncBaseEntity
    {
        public ReportData()
        {
        }

        public string ReportId { get; set; }
        public string Login { get; set; }
        public DateTime FinishTime { get; set; }

        [TextBlob("Data")]
        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public IEnumerable<FieldResult> FieldResults { get; set; }
        public string Data { get; set; }
    }
}
