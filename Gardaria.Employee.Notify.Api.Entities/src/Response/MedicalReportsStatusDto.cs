namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// Status the back end gives for a sent medical report; "Ok" means it was accepted.
    /// </summary>
    public class MedicalReportsStatusDto
    {
        public string Status { get; set; }
    }
}
