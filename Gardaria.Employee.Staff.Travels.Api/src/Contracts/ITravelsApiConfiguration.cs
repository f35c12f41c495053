/*
 * Contract for the travels API address settings that TravelsApiHandler reads: a version, a host,
 * the combined base path, and one read-only path suffix per remote operation.
 */
namespace Gardaria.Employee.Staff.Travels.Api.Contracts
{
	/// <summary>
	/// All members are get-only, so consumers can read the addresses but not change them.
	/// </summary>
	public interface ITravelsApiConfiguration
	{
		int ApiVersion { get; }
		string BaseUrl { get; }
		string BaseUrlApiPath { get; }
        string GetMyTravelsDetail { get; }
        string GetMyTasks { get; }
        string GetUser { get; }
        string GetStandbyInfo { get; }
        string GetAirports { get; }
        string GetFlights { get; }
        string SaveUpdateRequest { get; }
        string UpdateRequest { get; }
        string SendBookingEmail { get; }
        string CancelBooking { get; }
        string GetRequestsList { get; }
        string MisPeticiones { get; }
        string GetBlankDays { get; }
        string DeleteBookingDraft { get; }
        string MoveTravelSegment { get; }
	}
}
