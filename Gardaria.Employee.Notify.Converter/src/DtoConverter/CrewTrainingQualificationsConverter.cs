/*
 * Builds a TrainingQualifications model from one response item, taking the crew id from the caller
 * and not from the item, and copying the qualification codes into a new list so the model does not
 * share the item's collection.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Converter.IDtoConverter;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    public class CrewTrainingQualificationsConverter : ICrewTrainingQualificationsConverter
    {
        public TrainingQualifications GetTrainingQualificationsFromDto (ResponseTrainingQualificationDto qualifications, int crewId)
        {
            // A null TrainingQualifications collection in the item makes the List constructor
            // throw ArgumentNullException.
            return new TrainingQualifications
            {
                CrewId = crewId,
                CrewName = qualifications.CrewName,
                CrewRankTypeCode = qualifications.CrewRankTypeCode,
                Qualifications = new List<int>(qualifications.TrainingQualifications)
            };
        }

    }
}
