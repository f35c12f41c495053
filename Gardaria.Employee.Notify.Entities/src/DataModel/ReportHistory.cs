/*
 * Stored history entry for a report. SQLite.Ignore keeps its two computed display strings out of
 * the table.
 */
using System;
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class ReportHistory : NotifyBaseEntity
    {
        public ReportHistory()
        {

        }

        public String Name { get; set; }
        public String Description { get; set; }
        public bool IsPending { get; set; }
        public DateTime CreatedAt { get; set; }
        [SQLite.Ignore]
        public String CreatedAtStr { get { return "Creado el " + this.CreatedAt.ToString("dd/MM/yyyy HH:mm:ss") + " UTC"; } }
        [SQLite.Ignore]
        public String DateString { get { return this.IsPending ? String.Format("Último intento hace: {0} minutos ", Math.Ceiling(DateTime.UtcNow.Subtract(this.LastUpdateUtc.Value).TotalMinutes)) : this.LastUpdateUtc.Value.ToString("dd/MM/yyyy HH:mm:ss") + " UTC"; } }
    }
}
