/*
 * Stored permission set with three lists: allowed reports, allowed views and external apps.
 * TextBlob serializes each list into its own text column, so ExternalApp entries are embedded in
 * this row's blob.
 */
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Base;
using Gardaria.Employee.Notify.Entities.Enums;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class Permissions : NotifyBaseEntity
    {
        [TextBlob(nameof(ReportsBlobbed))]
        public List<ReportPermissionsEnum> Reports { get; set; }
        public string ReportsBlobbed { get; set; }
        [TextBlob(nameof(ViewsBlobbed))]
        public List<ViewPermissionsEnum> Views { get; set; }
        public string ViewsBlobbed { get; set; }
        [TextBlob(nameof(ExternalAppsBlobbed))]
        public List<ExternalApp> ExternalApps { get; set; }
        public string ExternalAppsBlobbed { get; set; }
    }
}
