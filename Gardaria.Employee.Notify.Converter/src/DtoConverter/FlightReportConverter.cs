/*
 * Translates flight reports between the notify API's request DTOs and the notify data model, in
 * both directions. ToEntity walks an aggregate DTO down through its report, facilities, answers
 * and delay, and fills in defaults where the report part is missing. ToRequest rebuilds the DTO
 * from the flat entity and stamps the given user's crew id and role onto each facility and delay
 * it emits. Facility and delay sections that are not completed come back as null, so only
 * completed sections appear in the returned DTO. The list overloads run the single-item mappers
 * and materialise the results at once with ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Notify.Api.Entities.Request.FlightReport;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport;
using Gardaria.Employee.Services.Helpers;
using WelsaLin.Domain.FlightReport.ValueObject;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    /// <summary>
    /// Holds no fields, so conversions share no state between calls.
    /// </summary>
    public class FlightReportConverter : IFlightReportConverter
    {

        public FlightReport ToEntity(FlightReportAggregateDto request)
        {
            // The report identity comes from Cryptography.GenerateSHA256 over the flight id's
            // string form, so it depends only on the flight key and not on the report contents.
            // When request.Report is null, ReportId falls back to 0 and CreatedOn and UpdateOn to
            // the current UTC time. Both facilities then become empty FlightReportFacility
            // objects, and the departure delay becomes a FlightReportDelay built only from the
            // scheduled and actual departure times. Arrival and Aircraft become null when those
            // flight parts are missing.
            return new FlightReport
            {
                ReportIdentity = Cryptography.GenerateSHA256(request.Flight.FlightId.ToString(), ""),
                ReportId = request.Report?.Id ?? 0,
                FlightNumber = request.Flight.FlightId.FlightNumber,
                OperationDate = request.Flight.FlightId.OperationDate,
                Departure = request.Flight.FlightId.Departure,
                ScheduledDateTimeOfDeparture = request.Flight.ScheduleDateTimeOfDeparture,
                ActualTimeOfDeparture = request.Flight.ActualTimeOfDeparture,
                Arrival = request.Flight.Arrival?.IataCode,
                Aircraft = request.Flight.Aircraft?.AircraftRegistrationId,
                CreatedOn = request.Report?.CreatedOn ?? DateTime.UtcNow,
                UpdateOn = request.Report?.UpdateOn ?? DateTime.UtcNow,
                LegCode = request.Flight.FlightId.LegCode,
                Carrier = request.Flight.FlightId.Carrier,
                FacilityArrival = request.Report?.ArrivalFacility != null ? FacilityToEntity(request.Report.ArrivalFacility) : new FlightReportFacility(),
                FacilityDeparture = request.Report?.DepartureFacility != null ? FacilityToEntity(request.Report.DepartureFacility) : new FlightReportFacility(),
                PilotInComandCrewId = request.Flight.PilotInCommand.Id,
                DepartureDelay = request.Report?.DepartureDelay != null ? DelayToEntity(request.Report.DepartureDelay, request.Flight.ScheduleDateTimeOfDeparture, request.Flight.ActualTimeOfDeparture) : new FlightReportDelay(request.Flight.ScheduleDateTimeOfDeparture, request.Flight.ActualTimeOfDeparture),

            };
        }

        /// <summary>
        /// Only the time limit for sending is copied from the configuration response.
        /// </summary>
        public FlightReportConfiguration ToEntity(Notify.Api.Entities.Response.FlightReportConfigurationDto request)
        {
            return new FlightReportConfiguration()
            {
                TimeLimitToSend = request.TimeLimitToSend,
            };
        }

        /// <summary>
        /// Each DTO goes through the single-item ToEntity, and ToList runs the mapping once, so
        /// enumerating the result does not map again.
        /// </summary>
        public IEnumerable<FlightReport> ToEntity(IEnumerable<FlightReportAggregateDto> requests)
        {
            return requests.Select(ToEntity).ToList();
        }



        /// <summary>
        /// The user supplies the crew identity placed on every completed section, so its CrewData
        /// must be set whenever a facility or the delay is completed.
        /// </summary>
        public FlightReportAggregateDto ToRequest(FlightReport entity, EmployeeUser user)
        {
            // Facilities and the delay may come back null when they are not completed. Arrival and
            // Aircraft are always wrapped in new DTOs, even when the entity's IATA code or
            // registration is null, so callers get an empty object rather than null.
            return new FlightReportAggregateDto
            {

                Report = new FlightReportDto
                {
                    Id = entity.ReportId,
                    CreatedOn = entity.CreatedOn,
                    UpdateOn = entity.UpdateOn,
                    ArrivalFacility = FacilityToRequest(entity, entity.FacilityArrival, user),
                    DepartureFacility = FacilityToRequest(entity, entity.FacilityDeparture, user),
                    DepartureDelay = DelayTorequest(entity, entity.DepartureDelay, user)
                },
                Flight = new FlightDto
                {
                    FlightId = new FlightIdDto
                    {
                        OperationDate = entity.OperationDate,
                        FlightNumber = entity.FlightNumber,
                        Departure = entity.Departure,
                        LegCode = entity.LegCode,
                        Carrier = entity.Carrier
                    },
                    ActualTimeOfDeparture = entity.ActualTimeOfDeparture,
                    ScheduleDateTimeOfDeparture = entity.ScheduledDateTimeOfDeparture,
                    Arrival = new AirportDto
                    {
                        IataCode = entity.Arrival
                    },
                    Aircraft = new AircraftDto
                    {
                        AircraftRegistrationId = entity.Aircraft
                    }
                }
            };
        }

     

        /// <summary>
        /// The same user is applied to every report in the list.
        /// </summary>
        public IEnumerable<FlightReportAggregateDto> ToRequest(IEnumerable<FlightReport> entities, EmployeeUser user)
        {
            return entities.Select(r => ToRequest(r, user)).ToList();
        }


        /// <summary>
        /// A facility whose IsCompleted is false yields null instead of a DTO; facilityEntity
        /// itself must not be null.
        /// </summary>
        public FacilityDto FacilityToRequest(FlightReport entity, FlightReportFacility facilityEntity, EmployeeUser user)
        {
            if(!facilityEntity.IsCompleted)
            {
                return null;
            }
            // Crew id and rank code come from the user passed in, not from the facility's stored
            // crew. Every answer and free answer is linked to this facility's Id.
            return new FacilityDto
            {
                Id = facilityEntity.Id,
                ReportId = entity.ReportId,
                CrewId = user.CrewData.CrewId,
                HasChanges = facilityEntity.HasChanges, 
                Crew = new CrewDto
                {
                    Id = user.CrewData.CrewId,
                    Rank = new CrewPositionDto()
                    {
                        Code = user.Role
                    }
                },
                
                Answers = facilityEntity.Answers.Select(a => AnswerToRequest(facilityEntity, a)).ToList(),
                FreeAnswers = facilityEntity.FreeAnswers.Select(fa => FreeAnswerToRequest(facilityEntity, fa)).ToList()
            };
        }

        /// <summary>
        /// When the DTO has no Crew, CrewId becomes 0 and CrewCheckIn becomes null; otherwise
        /// CrewCheckIn takes the crew's Name. Answers and FreeAnswers are mapped directly, so both
        /// lists must be non-null.
        /// </summary>
        public FlightReportFacility FacilityToEntity(FacilityDto requests)
        {
            return new FlightReportFacility
            {
                Id = requests.Id,
                CrewId = requests.Crew != null ? requests.Crew.Id : 0,
                CrewCheckIn = requests.Crew?.Name,
                Answers = requests.Answers.Select(AnswerToEntity).ToList(),
                FreeAnswers = requests.FreeAnswers.Select(FreeAnswerToEntity).ToList()
            };
        }

        /// <summary>
        /// The facility's Id is attached as FacilityId, and the entity's AnswerId becomes
        /// PossibleAnswerId.
        /// </summary>
        public AnswerDto AnswerToRequest(FlightReportFacility facility, FacilityAnswer entities)
        {
            return new AnswerDto
            {
                Id = entities.Id,
                FacilityId = facility.Id,
                PossibleAnswerId = entities.AnswerId,
                QuestionId = entities.QuestionId
            };
        }
        /// <summary>
        /// FacilityId is dropped here; the owning facility is implied by the list the answer is
        /// placed in.
        /// </summary>
        public FacilityAnswer AnswerToEntity(AnswerDto request)
        {
            return new FacilityAnswer
            {
                Id = request.Id,
                AnswerId = request.PossibleAnswerId,
                QuestionId = request.QuestionId
            };
        }

        /// <summary>
        /// NumberValue maps to NumberValues, and the owning facility's Id is attached as
        /// FacilityId.
        /// </summary>
        public FreeAnswerDto FreeAnswerToRequest(FlightReportFacility facility, FacilityFreeAnswer entities)
        {
            return new FreeAnswerDto
            {
                Id = entities.Id,
                FacilityId = facility.Id,
                NumberValues = entities.NumberValue,
                QuestionId = entities.QuestionId
            };
        }

        /// <summary>
        /// Explicit casts convert the DTO's number value and question id to the entity's field
        /// types; a null NumberValues stays null through the int? cast.
        /// </summary>
        public FacilityFreeAnswer FreeAnswerToEntity(FreeAnswerDto request)
        {
            return new FacilityFreeAnswer
            {
                Id = request.Id,
                NumberValue = (int?)request.NumberValues,
                QuestionId = (int)request.QuestionId
            };
        }

        /// <summary>
        /// Delay time and the category, delay and sub-delay ids are copied one to one.
        /// </summary>
        private static DelayAnswer DelayAnswerstoEntity(DelayAnswerDto request)
        {
            return new DelayAnswer
            {
                DelayTime = request.DelayTime,
                CategoryId = request.CategoryId,
                DelayId = request.DelayId,
                SubDelayId = request.SubDelayId,
            };
        }
        /// <summary>
        /// The code reads DelayTime.Value, so every delay answer being sent must have a delay time
        /// set.
        /// </summary>
        private static DelayAnswerDto DelayAnswersToRequest(DelayAnswer entity)
        {
            return new DelayAnswerDto
            {
                CategoryId = entity.CategoryId,
                DelayId = entity.DelayId,
                SubDelayId = entity.SubDelayId,
                DelayTime = entity.DelayTime.Value
            };
        }

        /// <summary>
        /// Mirrors FacilityToRequest: an incomplete delay yields null, and the crew id and rank
        /// come from the given user rather than from the stored delay.
        /// </summary>
        private static DelayReportDto DelayTorequest(FlightReport entity, FlightReportDelay departureDelay, EmployeeUser user)
        {
            if (!departureDelay.IsCompleted)
            {
                return null;
            }
            return new DelayReportDto
            {
                Id = departureDelay.Id,
                Crew = new CrewDto
                {
                    Id = user.CrewData.CrewId,
                    Rank = new CrewPositionDto()
                    {
                        Code = user.Role
                    }
                },
                CrewId = user.CrewData.CrewId,
                HasChanges = departureDelay.HasChanges,
                ReportId = entity.ReportId,
                DelayAnswers = departureDelay.DelayAnswers.Select(DelayAnswersToRequest).ToList(),
                Comment = departureDelay.Comment,
            };
        }



        /// <summary>
        /// The entity constructor receives the scheduled and actual departure times (std, atd). The
        /// DTO id goes through Convert.ToInt32, so a value that does not fit in an int throws. A
        /// missing Crew yields a Crew with id "0" and a null rank and name. HasChanges starts
        /// false, so a freshly converted delay counts as unchanged.
        /// </summary>
        private static FlightReportDelay DelayToEntity(DelayReportDto request, DateTime std, DateTime atd)
        {
            return new FlightReportDelay(std, atd)
            {
                Id = Convert.ToInt32(request.Id),
                CrewId = request.CrewId,
                ReportId = request.ReportId,
                Crew = new Notify.Entities.DataModel.Crew
                {
                    CrewId = request.Crew==null? "0" : request.Crew.Id.ToString(),
                    Rank = request.Crew?.Rank?.ToString(),
                    Name = request.Crew?.Name
                },
                CrewCheckIn = request.Crew?.Name,
                DelayAnswers = request.DelayAnswers.Select(DelayAnswerstoEntity).ToList(),
                Comment = request.Comment,
                HasChanges = false
            };
        }
    }
}
