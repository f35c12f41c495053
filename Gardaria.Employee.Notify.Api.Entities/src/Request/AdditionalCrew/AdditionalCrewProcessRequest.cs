/*
 * Process step of an additional-crew request, carried as a numeric Id and an
 * AdditionalCrewProcessEnum code.
 */
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum;

namespace Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew
{
    public class AdditionalCrewProcessRequest
    {
        public int Id { get; set; }
        public AdditionalCrewProcessEnum Code { get; set; }
    }
}
