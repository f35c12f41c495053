/*
 * Stored report waiting to be sent. It holds the report as a serialized string, its type, title
 * and creation time, and the files still to send, which TextBlob keeps in
 * FilesPendingToSendBlobbed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Base;
using Gardaria.Employee.Notify.Entities.Enums;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class PendingReport : NotifyBaseEntity
    {
        public PendingReport()
        {
            // Assigns a new GUID string to the inherited Id on construction.
            this.Id = Guid.NewGuid().ToString();
            // Starts with an empty list, so files can be queued before the first save.
            this.FilesPendingToSend = Enumerable.Empty<PendingFile>().ToList();
        }

        public string SerializedReport { get; set; }
        [TextBlob(nameof(FilesPendingToSendBlobbed))]
        public List<PendingFile> FilesPendingToSend { get; set; }
        public string FilesPendingToSendBlobbed { get; set; }
        public DateTime CreatedAt { get; set; }
        public ReportEnum ReportType { get; set; }
        public string ReportTitle { get; set; }
        
        
    }
}
