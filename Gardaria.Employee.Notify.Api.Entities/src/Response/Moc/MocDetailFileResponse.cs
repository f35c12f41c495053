namespace Gardaria.Employee.Notify.Api.Entities.Response.Moc
{
    /// <summary>
    /// One item of the report files answer, wrapping the file itself.
    /// </summary>
    public class MocDetailFileResponse
    {
        public MocFileResponse File { get; set; }
    }
}
