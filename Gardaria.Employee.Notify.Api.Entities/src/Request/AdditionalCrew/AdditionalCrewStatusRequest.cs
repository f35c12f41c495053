/*
 * Status of an additional-crew request as an Id, an AdditionalCrewStatusEnum code and a Color
 * string kept alongside.
 */
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum;

namespace Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew
{
    public class AdditionalCrewStatusRequest
    {
        public int Id { get; set; }
        public AdditionalCrewStatusEnum Code { get; set; }
        public string Color { get; set; }
    }
}
