/*
 * Contract for building a TrainingQualifications model from a training-qualification response,
 * with the crew id supplied separately by the caller.
 */
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Notify.Converter.IDtoConverter
{
    public interface ICrewTrainingQualificationsConverter
    {
        TrainingQualifications GetTrainingQualificationsFromDto(
            ResponseTrainingQualificationDto qualifications, int crewId);
    }
}
