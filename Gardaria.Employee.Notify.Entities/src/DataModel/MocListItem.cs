/*
 * List row pairing an aircraft code and subject with its MOCCaseId.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class MocListItem
    {
        public string AircraftCode { get; set; }
        public string Subject { get; set; }
        public string MOCCaseId { get; set; }
    }
}
