/*
 * Pairs an additional-crew request's status code with a colour string carried alongside it.
 */
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum;

namespace Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew
{
    public class AdditionalCrewStatus
    {
        public AdditionalCrewStatusEnum Code { get; set; }
        public string Color { get; set; }
    }
}
