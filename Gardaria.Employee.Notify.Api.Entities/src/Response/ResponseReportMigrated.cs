using Gardaria.Employee.Notify.Api.Entities.Response.Permissions;

namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// Tells whether a kind of report has moved to the external Coruson application.
    /// </summary>
    public class ResponseReportMigrated
    {
        public ResponseReportPermissionsEnum ReportType { get; set; }
        public bool Migrated { get; set; }
    }
}
