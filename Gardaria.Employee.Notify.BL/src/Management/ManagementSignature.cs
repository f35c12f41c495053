/*
 * Runs crew check-in and check-in delay reporting against the notify API. SignAsync copies the API
 * response field by field into a CheckIn, cleaning its error text, and turns any failure into a
 * logged error and a null result. SendCheckInDelayAsync posts the delay for the current user's
 * crew and reports the outcome as a bool.
 */
using MvvmCross;
using MvvmCross.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementSignature : ManagementNotifyBase, IManagementSignature
    {
        private readonly ICrewScheduleRepository _crewScheduleRepository;
        private readonly IMvxLog _log;


        /// <summary>
        /// The repository is injected, while the logger is resolved from the MvvmCross IoC
        /// container and must be registered first.
        /// </summary>
        public ManagementSignature(ICrewScheduleRepository crewScheduleRepository)
        {
            _crewScheduleRepository = crewScheduleRepository;
            _log = Mvx.IoCProvider.Resolve<IMvxLog>();
        }

        public async Task<CheckIn> DoCheckInAsync(int crewId)
        {
            return await SignAsync(crewId);
        }

        /// <summary>
        /// Returns the stored schedules whose ActivityDate matches none of the new ones, followed
        /// by all the new ones. For example, stored days 1, 2 and 3 with new days 3 and 4 give
        /// stored 1 and 2, then new 3 and 4.
        /// </summary>
        private async Task<List<CrewSchedule>> RemoveOldAsync(IReadOnlyCollection<CrewSchedule> newCrews)
        {
            var crewsOld = await _crewScheduleRepository.GetAll();

            var dateTimes = newCrews.Select(x => x.ActivityDate).Distinct();

            var activitiesToRemove = crewsOld.Where(w =>
                !dateTimes.Contains(w.ActivityDate)).ToList();

            activitiesToRemove.AddRange(newCrews);

            return activitiesToRemove;
        }

        private async Task<CheckIn> SignAsync(int crewId)
        {
            try
            {


                var response = await _apiCaller.ExecuteAsync(async token =>
                {
                    return await _apiNotify.DoSignatureAsync(crewId, token);
                });

                return new CheckIn
                {
                    errorExplanationField = DeserializeTextCheckinResponse(response.errorExplanationField),
                    statusField = response.statusField,
                    confirmedField = response.confirmedField,
                    idField = response.idField,
                    nameField = response.nameField,
                    shortNameField = response.shortNameField,
                    baseField = response.baseField,
                    acField = response.acField,
                    posField = response.posField,
                    flightNoField = response.flightNoField,
                    flightDateField = response.flightDateField,
                    flightDepField = response.flightDepField,
                    flightArrField = response.flightArrField,
                    flightStdField = response.flightStdField,
                    flightStaField = response.flightStaField
                };

            }
            catch (Exception exception)
            {
                _log.Error(exception.ToString());

                // Callers get null rather than an exception, including when the error text is null
                // and Replace throws.
                return null;
            }
        }

        private static string DeserializeTextCheckinResponse(string origin)
        {
            // The second pattern is the literal slash and n characters, not a newline. For
            // example, "Late<br>check" becomes "Late check".
            return origin.Replace("<br>", " ")
                .Replace("/n", " ");
        }

        public async Task<bool> SendCheckInDelayAsync(CheckInDelay checkInDelay)
        {
            CheckInDelayDto response;
            // The user lookup sits outside the try, so its failures propagate instead of returning
            // false. The crew id comes from this user, not from checkInDelay.
            var user = await GetUserAsync();
            try
            {
                response = (
                    await _apiCaller.ExecuteAsync<CheckInDelayDto>(async token =>
                    {
                        return await _apiNotify.SendCheckInDelayDtoAsync(new CheckInDelayDto()
                        {
                           CrewId = user.CrewData.CrewId,
                           Date = checkInDelay.Date,
                           Time = checkInDelay.Time,
                           Reason = checkInDelay.Reason
                        }, token);
                    })
                );
            }
            catch
            {
                return false;
            }
            // A response whose Date is still default(DateTime) counts as a failure.
            return response.Date != default(DateTime);
        }

    }
}
