namespace Gardaria.Employee.Notify.Api.Entities.Response.Moc
{
    /// <summary>
    /// Detail of one maintenance case, as returned for its case number.
    /// </summary>
    public class MocCaseResponse
    {
        public MocReportResponse MocCaseDetail { get; set; }
    }
}
