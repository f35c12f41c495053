/*
 * Wraps the process code that an additional-crew request reads its change and activity flags from.
 */
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum;

namespace Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew
{
    public class AdditionalCrewProcess
    {
        public AdditionalCrewProcessEnum Code { get; set; }
    }
}
