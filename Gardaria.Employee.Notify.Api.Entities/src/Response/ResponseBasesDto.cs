namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// A crew base; the numeric Id becomes a text id in the domain.
    /// </summary>
    public class ResponseBasesDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
