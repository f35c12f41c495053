namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// Crew data of a user name as the crew service knows it; a user without a crew entry gets no
    /// object at all.
    /// </summary>
    public class ResponseCrewInfo
    {
        public int CrewId { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Base { get; set; }
        public string Rank { get; set; }
    }
}
