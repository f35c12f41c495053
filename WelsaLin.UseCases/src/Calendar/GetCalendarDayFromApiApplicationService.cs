/*
 * Loads the calendar for a single day from the remote API and stores it locally. ExecuteAsync
 * first reads the signed-in employee and picks the technical or cabin API call by the crew flag.
 * It passes the same date as both the start and the end of the range. Only a successful fetch is
 * saved, and the caller gets the fetched result only if the save also succeeded.
 */
using System.Threading.Tasks;
using System;
using Gardaria.Employee.BL.IManagement;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Calendar.Services;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.UseCases.Calendar
{
    public class GetCalendarDayFromApiApplicationService
    {
        private readonly ICalendarRepository _repository;
        private readonly IManagementUser _managementUser;

        public GetCalendarDayFromApiApplicationService(ICalendarRepository repository,
            IManagementUser managementUser)
        {
            _repository = repository;
            _managementUser = managementUser;
        }

        public async Task<OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar>> ExecuteAsync(
            DateTime dateCheck)
        {
            var employeeUser = await _managementUser.GetAsync();
            OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar> getCalendarResult;
            // Technical crew and cabin crew use separate repository calls, and every non-technical
            // user takes the cabin path.
            if (employeeUser.CrewData.IsTechnical)
            {
                getCalendarResult =
                    await _repository.GetTechnicalCalendarApiAsync(employeeUser.CrewData.CrewId, dateCheck, dateCheck);
            }
            else
            {
                getCalendarResult =
                    await _repository.GetCabinCalendarApiAsync(employeeUser.CrewData.CrewId, dateCheck, dateCheck);
            }

            if (!getCalendarResult.IsSuccess)
            {
                return OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar>.Error(getCalendarResult
                    .Errors);
            }

            // The early return above means a failed API call never reaches local storage. A failed
            // save replaces the fetched data with the save errors.
            var saveLocal = await _repository.SaveInLocal(getCalendarResult.Data);

            return saveLocal.IsSuccess
                ? getCalendarResult
                : OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar>.Error(saveLocal.Errors);
        }
    }
}
