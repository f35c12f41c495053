/*
 * Stores one filled-in report for sync. Its answers are serialized from FieldResults into
 * SerializedReport, next to group, optional data, position and sending flags.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using SQLite;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Entities.DataModel
{
    public class ReportInstance : SyncBaseEntity
    {
        /// <summary>
        /// Position starts at -1 and background sending starts off until set.
        /// </summary>
        public ReportInstance()
        {
            this.Position = -1;
            this.IsBackgroundSend = false;
        }

        public string ReportId { get; set; }
        public DateTime CreationTime { get; set; }
        public string Login { get; set; }

        [TextBlob(nameof(SerializedReport))]
        public List<FieldResult> FieldResults { get; set; }
        public string SerializedReport { get; set; }

        public string GroupId { get; set; }
        public string OptionalData { get; set; }
        public int Position { get; set; }
        public bool IsBackgroundSend { get; set; }
        public bool MaxTimeExceeded { get; set; }
        public string ReasonSendByEMail { get; set; }
        public bool DeferredEmailSending { get; set; }

    }
}
