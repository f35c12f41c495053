/*
 * Wraps the notify API's MOC case endpoints: estimated waiting time, sending and updating reports,
 * crew data, case list, case detail, technician arrival and case files. Every call goes through
 * _apiCaller with its token; none of these methods checks connectivity or catches exceptions, so
 * API failures reach the caller unchanged. Responses are turned into app models by the flight
 * converter and the MOC report converter, and calls that need the crew id read it from the current
 * user.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementMocReport : ManagementNotifyBase, IManagementMocReport
    {
        private readonly IFlightConverter _flightConverter;
        private readonly IMocReportConverter _mocReportConverter;

        public ManagementMocReport(IFlightConverter flightConverter, IMocReportConverter mocReportConverter)
        {
            _flightConverter = flightConverter;
            _mocReportConverter = mocReportConverter;
        }

        public async Task<MocEstimatedWaitingTime> GetMocEstimatedWaitingTimeAsync(string station)
        {
            return await _apiCaller.ExecuteAsync<MocEstimatedWaitingTime>(token =>
                _apiNotify.GetMocEstimatedWaitingTimeAsync(station, token));
        }

        public async Task SendMocReportAsync(MocReport report)
        {
            await _apiCaller.ExecuteAsync(token =>
                _apiNotify.SendMocReportAsync(report, token));
        }

        /// <summary>
        /// Builds MOC data for the current crew member from the API response, tolerating a missing
        /// response or missing recent flight.
        /// </summary>
        public async Task<MocData> GetMocDataAsync()
        {
            // Stays null unless the response carries a recent flight to convert.
            FlightExtended flight = null;
            // The user is fetched inside the callback, so the crew id lookup runs as part of the
            // call made through _apiCaller.
            var mocData = await _apiCaller.ExecuteAsync(async token =>
                await _apiNotify.GetMocDataAsync((await GetUserAsync()).CrewData.CrewId, token));
            if (mocData?.RecentFlight != null)
            {
                flight = _flightConverter.GetExtendedFlightFromDto(mocData.RecentFlight);
            }

            // With a null response, DayAircrafts becomes an empty list and RecentFlight stays
            // null, so callers always receive a MocData object.
            return new MocData
            {
                DayAircrafts = mocData?.DayAircrafts ?? Enumerable.Empty<string>().ToList(),
                RecentFlight = flight
            };
        }

        public async Task<List<MocListItem>> GetMocListAsync()
        {
            // Only the MocCases part of the list response is passed on to the converter.
            var mocReportResponse = await _apiCaller.ExecuteAsync(async token =>
                await _apiNotify.GetMocListAsync(token, (await GetUserAsync()).CrewData.CrewId));
            return _mocReportConverter.ConvertMocListItems(mocReportResponse.MocCases);
        }

        public async Task UpdateMocReportFilesAndDescriptionAsync(string mocCaseId, MocReport report)
        {
            // Only the description and the files to add are sent; other report fields are not part
            // of the update.
            MocUpdateRequest request = new MocUpdateRequest
            {
                Description = report.Description,
                FilesToAdd = report.Files
            };

            await _apiCaller.ExecuteAsync(token =>
                _apiNotify.UpdateMocReportAsync(token, mocCaseId, request));
        }

        public async Task<MocCase> GetMocDetailAsync(string mocCaseId)
        {
            var response = await _apiCaller.ExecuteAsync(token =>
                 _apiNotify.GetMocReportDetailAsync(token, mocCaseId));
            return _mocReportConverter.ConvertMocReport(response);
        }

        public async Task MarkTechnicianArrivalAsync(string mocCaseId)
        {
            await _apiCaller.ExecuteAsync(token =>
                _apiNotify.MocMarkTechnicalArrivalAsync(token, mocCaseId));
        }

        /// <summary>
        /// Each response item's File is pulled out and the resulting list is converted into
        /// MocDetailFile models.
        /// </summary>
        public async Task<List<MocDetailFile>> GetMocFilesAsync(List<string> filesIds)
        {
            var detailResponse = await _apiCaller.ExecuteAsync(token =>
            _apiNotify.GetMocFilesAsync(token, filesIds));

            return _mocReportConverter.ConvertMocDetailFiles(detailResponse.Select(x => x.File).ToList());
        }
    }
}
