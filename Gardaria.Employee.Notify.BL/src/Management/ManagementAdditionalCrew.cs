/*
 * Sends and reads additional-crew requests for the signed-in crew member through the notify API.
 * Every method follows the same path. It loads the user, converts the model into a request and
 * adjusts its status or seat, then runs the API call through _apiCaller with the user's crew id.
 * It converts the returned request list back into models. Callers therefore always get back the
 * list as the server sees it after the change, not just the single edited item.
 */
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Converter.IRequestConverter;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementAdditionalCrew : ManagementNotifyBase, IManagementAdditionalCrew
    {
        /// <summary>
        /// Converts both ways. ToRequest builds one API request from a model, and FromRequests maps
        /// a response list into models.
        /// </summary>
        private readonly IAdditionalCrewRequestConverter _additionalCrewConverter;
        private readonly IAdditionalCrewSeatRequestConverter _additionalCrewSeatConverter;

        public ManagementAdditionalCrew(IAdditionalCrewRequestConverter additionalCrewConverter, IAdditionalCrewSeatRequestConverter additionalCrewSeatConverter)
        {
            _additionalCrewConverter = additionalCrewConverter;
            _additionalCrewSeatConverter = additionalCrewSeatConverter;
        }

        public async Task<List<AdditionalCrew>> CancelAdditionalCrewRequestAsync(AdditionalCrew additionalCrew)
        {
            // The user is loaded first because its crew id keys every API call below.
            var user = await GetUserAsync();

            var request = _additionalCrewConverter.ToRequest(additionalCrew);
            // Cancel always sends Canceled, whatever status the incoming model carries.
            request.Status.Code = AdditionalCrewStatusEnum.Canceled;

            // _apiCaller supplies the token that the lambda passes to the notify API call.
            var responseRequests = await _apiCaller.ExecuteAsync(async token =>
            {
                return await _apiNotify.UpdateAndGetCrewRequestAsync(token, request, user.CrewData.CrewId);
            });

            return _additionalCrewConverter.FromRequests(responseRequests);
        }

        /// <summary>
        /// Reads the user's own requests. GetManagementAdditionalCrewAsync reads a different
        /// endpoint keyed by the same crew id.
        /// </summary>
        public async Task<List<AdditionalCrew>> GetAdditionalCrewsAsync()
        {
            var user = await GetUserAsync();

            var responseRequests = await _apiCaller.ExecuteAsync(async token =>
            {
                return await _apiNotify.GetAdditionalCrewRequestAsync(token, user.CrewData.CrewId);
            });

            return _additionalCrewConverter.FromRequests(responseRequests);
        }

        public async Task<List<AdditionalCrew>> GetManagementAdditionalCrewAsync()
        {
            var user = await GetUserAsync();

            var responseRequests = await _apiCaller.ExecuteAsync(async token =>
            {
                return await _apiNotify.GetAdditionalCrewManagementAsync(token, user.CrewData.CrewId);
            });

            return _additionalCrewConverter.FromRequests(responseRequests);
        }

        public async Task<List<AdditionalCrew>> AssingManagementAdditionalCrewSeatAsync(AdditionalCrew additionalCrew, AdditionalCrewSeat seat)
        {
            var user = await GetUserAsync();
            // The seat is converted separately and attached to the request, which keeps the status
            // the model already had.
            var seatRequest = _additionalCrewSeatConverter.ToRequest(seat);
            var request = _additionalCrewConverter.ToRequest(additionalCrew);
            request.Seat = seatRequest;

            var responseRequests = await _apiCaller.ExecuteAsync(async token =>
            {
                return await _apiNotify.UpdateAndGetAdditionalCrewManagementAsync(token, user.CrewData.CrewId, request);
            });

            return _additionalCrewConverter.FromRequests(responseRequests);
        }

        public async Task<List<AdditionalCrew>> ChangeManagementAdditionalCrewStatusAsync(AdditionalCrew additionalCrew, AdditionalCrewStatusEnum status)
        {
            var user = await GetUserAsync();

            var request = _additionalCrewConverter.ToRequest(additionalCrew);
            // Accepting sends the request with no seat. Any other status keeps the seat the
            // converter produced, so a seat assigned earlier stays attached.
            if (status == AdditionalCrewStatusEnum.Accepted)
                request.Seat = null;
            request.Status.Code = status;

            var responseRequests = await _apiCaller.ExecuteAsync(async token =>
            {
                return await _apiNotify.UpdateAndGetAdditionalCrewManagementAsync(token, user.CrewData.CrewId, request);
            });

            return _additionalCrewConverter.FromRequests(responseRequests);
        }

        public async Task<List<AdditionalCrew>> SendAdditionalCrewRequestAsync(AdditionalCrew additionalCrew)
        {
            var user = await GetUserAsync();

            var request = _additionalCrewConverter.ToRequest(additionalCrew);
            // A new request is always sent as Pending with process Available, overriding whatever
            // the model held.
            request.Status.Code = AdditionalCrewStatusEnum.Pending;
            request.Process.Code = AdditionalCrewProcessEnum.Available;

            var responseRequests = await _apiCaller.ExecuteAsync(async token =>
            {
                return await _apiNotify.SendAdditionalCrewReportAsync(token, user.CrewData.CrewId, request);
            });

            return _additionalCrewConverter.FromRequests(responseRequests);

        }
    }
}
