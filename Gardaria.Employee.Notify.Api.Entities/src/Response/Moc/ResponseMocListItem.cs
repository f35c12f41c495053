namespace Gardaria.Employee.Notify.Api.Entities.Response.Moc
{
    /// <summary>
    /// A maintenance case in the crew's daily list.
    /// </summary>
    public class ResponseMocListItem
    {
        public string MOCCaseId { get; set; }
        public string AircraftCode { get; set; }
        public string Subject { get; set; }
    }
}
