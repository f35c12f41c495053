/*
 * Converts additional-crew records between the request form and the data model in both directions,
 * copying flight, status and process fields directly. Seat mapping is handed to the injected seat
 * converter in both directions, and the crew block is copied only when it is present. FromRequests
 * applies FromRequest to each element of a list.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew;
using Gardaria.Employee.Notify.Converter.IRequestConverter;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;

namespace Gardaria.Employee.Notify.Converter.RequestConverter
{
    public class AdditionalCrewRequestConverter : IAdditionalCrewRequestConverter
    {
        /// <summary>
        /// Injected seat converter; it decides how a missing or empty seat is represented on each
        /// side.
        /// </summary>
        private readonly IAdditionalCrewSeatRequestConverter _seatRequestConverter;

        public AdditionalCrewRequestConverter(IAdditionalCrewSeatRequestConverter seatConverter)
        {
            _seatRequestConverter = seatConverter;
        }
        /// <summary>
        /// FlightDate is parsed with DateTime.Parse under the current culture, so an unparsable
        /// string throws FormatException. A null Status or Process throws NullReferenceException,
        /// while a null LegCode becomes an empty string.
        /// </summary>
        public AdditionalCrew FromRequest(AdditionalCrewRequest request)
        {
            AdditionalCrew entity = new AdditionalCrew()
            {
                Id = request.Id,
                CreatedOn = request.CreatedOn,
                FlightDateTime = System.DateTime.Parse(request.FlightDate),
                LegCode = request.LegCode ?? string.Empty,
                DepartureAirport = request.Departure,
                FlightNumber = request.FlightNumber,
                Status = new AdditionalCrewStatus()
                {
                    Code = request.Status.Code,
                    Color = request.Status.Color
                },
                Process = new AdditionalCrewProcess()
                {
                    Code = request.Process.Code
                }
            };
            // With the seat converter in this project, a request without a seat yields an empty
            // AdditionalCrewSeat here rather than null.
            entity.Seat = _seatRequestConverter.FromRequest(request.Seat);
            // Crew is optional, so without it entity.Crew stays null.
            if (request.Crew != null)
            {
                entity.Crew = new CrewAdditional()
                {
                    CrewId = request.Crew.CrewId,
                    Chequeo =  request.Crew.Chequeo,
                    Rank=  request.Crew.Rank,
                    Photo = request.Crew.Photo
                };
            }
            return entity;
        }

        /// <summary>
        /// Keeps the input order; a null list throws, and any element that fails in FromRequest
        /// aborts the whole conversion.
        /// </summary>
        public List<AdditionalCrew> FromRequests(List<AdditionalCrewRequest> requests)
        {
            return requests.Select(FromRequest).ToList();
        }

        /// <summary>
        /// The flight date is written with the yyyy-MM-dd pattern, so any time of day in
        /// FlightDateTime is dropped and FromRequest later reads it back as midnight.
        /// </summary>
        public AdditionalCrewRequest ToRequest(AdditionalCrew entity)
        {
            AdditionalCrewRequest request = new AdditionalCrewRequest()
            {
                Id = entity.Id,
                CreatedOn = entity.CreatedOn,
                FlightDate = entity.FlightDateTime.ToString("yyyy-MM-dd"),
                LegCode = entity.LegCode ?? string.Empty,
                Departure = entity.DepartureAirport,
                FlightNumber = entity.FlightNumber,
                Process = new AdditionalCrewProcessRequest
                {
                    Code = entity.Process.Code
                },
                Status = new AdditionalCrewStatusRequest
                {
                    Code = entity.Status.Code,
                }

            };

            // The seat converter returns null for a missing or empty seat, so request.Seat may be
            // null after this call.
            request.Seat = _seatRequestConverter.ToRequest(entity.Seat);
            // The crew block is copied only when present, so request.Crew stays null for records
            // that have no crew.
            if (entity.Crew != null)
            {
            request.Crew = new CrewAdditionalRequest
                {
                   CrewId = entity.Crew.CrewId,
                   Chequeo = entity.Crew.Chequeo,
                    Rank = entity.Crew.Rank,
                    Photo = entity.Crew.Photo
                };

            }

            return request;
        }
    }
}
