namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// The line check section a question belongs to; questions of one section share the same Id.
    /// </summary>
    public class ResponseLineCheckSections
    {
        public int Id { get; set; }
        public int DisplayOrder { get; set; }
        public string Code { get; set; }
        public string SectionName { get; set; }
        public string Sector { get; set; }
    }
}
