namespace Gardaria.Employee.Notify.Api.Entities.Response.Moc
{
    /// <summary>
    /// A file attached to a maintenance report; File holds the content as Base64 text.
    /// </summary>
    public class MocFileResponse
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string File { get; set; }
    }
}
