namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// One possible grade of a line check question, such as "Y" or "N", with its display colour.
    /// </summary>
    public class ResponseLineCheckQualification
    {
        public int Id { get; set; }
        public int Order { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
    }
}
