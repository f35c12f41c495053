/*
 * Builds the addresses of the travels web API. The constructor fixes the version at 1 and reads
 * the host from the shared configuration service. BaseUrlApiPath joins the two, and each other
 * property is a path suffix that the handler passes along with that base.
 */
using Gardaria.Employee.Entities;
using Gardaria.Employee.Staff.Travels.Api.Contracts;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Staff.Travels.Api.Configuration
{
	public class TravelsApiConfiguration: ITravelsApiConfiguration
	{
		public int ApiVersion { get; }
		public string BaseUrl { get;  }
		/// <summary>
		/// Recomputed on each read; with ApiVersion 1 and a BaseUrl of E it yields
		/// E/Gardaria.GardariaUp.WebAPI/api/v1/travels.
		/// </summary>
		public string BaseUrlApiPath => $"{BaseUrl}/Gardaria.GardariaUp.WebAPI/api/v{ApiVersion}/travels";

        public string GetMyTravelsDetail => string.Empty;
        public string GetMyTasks => string.Empty;

        public string GetUser => "/userInfo/get";
        public string GetAirports => "/airports/get";
        public string GetFlights => "/GetFlights";
        public string SaveUpdateRequest => string.Empty;
        public string UpdateRequest => "/update";
        public string SendBookingEmail => "/SendBookingEmail";
        public string CancelBooking => "/CancelBooking";
        public string GetRequestsList => "/userInfo/get";
        public string GetStandbyInfo => "/userInfo/GetStandByInfo";
        public string MisPeticiones => "/misPeticiones";
        public string GetBlankDays => "/airports/GetBlankDays";
        /// <summary>
        /// Composite format with one slot, filled by string.Format in the handler; a travel id of
        /// 42 gives /booking/draft/42.
        /// </summary>
        public string DeleteBookingDraft => "/booking/draft/{0}";
        public string MoveTravelSegment => "/booking/MoveTravel";

        public TravelsApiConfiguration(
          IConfigurationService config)
        {
            ApiVersion = 1;
            BaseUrl = config.Config.TravelsEndPoint;
        }
	}
}
