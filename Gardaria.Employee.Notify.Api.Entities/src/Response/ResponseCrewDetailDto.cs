namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// Crew details of a flight; CrewsInformationDetail is itself a JSON array of crew members,
    /// read with GettingStartedCrewInformation.FromJsonCrewInformation.
    /// </summary>
    public class ResponseCrewDetailDto
    {
        public string CrewsInformationDetail { get; set; }
    }
}
