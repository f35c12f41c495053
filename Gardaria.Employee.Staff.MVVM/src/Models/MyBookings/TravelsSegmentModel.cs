/*
 * Groups what a travel booking flow keeps between views: the view models taking part, the travel
 * response model, the outbound and inbound segments and the move type. GetFlightsRequest turns the
 * stored response into a flights search request.
 */
using System.Collections.Generic;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.Models.MyBookings
{
    public class TravelsSegmentModel
    {
        /// <summary>
        /// Only the list reference is read-only from outside. Callers add to and remove from this
        /// one list, which starts empty.
        /// </summary>
        public List<Staff.MVVM.ViewModels.Base.BaseStaffViewModel> ViewModels
        {
            get;
            private set;
        } = new List<Staff.MVVM.ViewModels.Base.BaseStaffViewModel>();

        public ResponseTravelModel ResponseTravelModel { get; set; }

        public TravelSegment TravelSegmentOutbound { get; set; }

        public TravelSegment TravelSegmentInbound { get; set; }

        public TravelMoveType TravelMoveType { get; set; }

        /// <summary>
        /// Builds new airport objects from the origin and destination rather than reusing the
        /// response's. It expects ResponseTravelModel and both its Origin and Destination to be
        /// set.
        /// </summary>
        public FlightsRequest GetFlightsRequest()
        {
            return new FlightsRequest
            {
                Origin = 
                new ResponseAirportsDto
                {
                    Id = ResponseTravelModel.Origin.Id,
                    Name = ResponseTravelModel.Origin.Name,
                    DisplayText = ResponseTravelModel.Origin.DisplayText
                },
                Destination = 
                new ResponseAirportsDto
                {
                    Id = ResponseTravelModel.Destination.Id,
                    Name = ResponseTravelModel.Destination.Name,
                    DisplayText = ResponseTravelModel.Destination.DisplayText
                },
                DepartureDate = ResponseTravelModel.DepartureDate,
                ArrivalDate = ResponseTravelModel.ArrivalDate,
                FlightType = ResponseTravelModel.FlightType,
                TravelType = ResponseTravelModel.Type
            };
        }
    }
}
