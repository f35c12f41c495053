/*
 * Fetches the signed-in employee's calendar for a date range from the remote API and saves it
 * locally. ExecuteAsync reads the employee, calls the technical or cabin variant by the crew flag
 * with the given start and end dates, and returns early with the fetch errors on failure. A
 * successful fetch is then saved. Its result is returned only when the save succeeds; otherwise
 * the save errors replace it.
 */
using System;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Calendar.Services;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.UseCases.Calendar
{
    public class GetCalendarFromApiAndSaveInLocalApplicationService
    {
        private readonly ICalendarRepository _repository;
        private readonly IManagementUser _managementUser;

        public GetCalendarFromApiAndSaveInLocalApplicationService(ICalendarRepository repository, 
            IManagementUser managementUser)
        {
            _repository = repository;
            _managementUser = managementUser;
        }

        public async Task<OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar>> ExecuteAsync(DateTime startDate, DateTime endDate)
        {
            var employeeUser = await _managementUser.GetAsync();
            OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar> getCalendarResult;
            // The crew id comes from the current user, not from the caller, so the caller chooses
            // only the date range.
            if (employeeUser.CrewData.IsTechnical)
            {
                getCalendarResult =
                    await _repository.GetTechnicalCalendarApiAsync(employeeUser.CrewData.CrewId, startDate, endDate);
            }
            else
            {
                getCalendarResult =
                    await _repository.GetCabinCalendarApiAsync(employeeUser.CrewData.CrewId, startDate, endDate);
            }

            if (!getCalendarResult.IsSuccess)
            {
                return OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar>.Error(getCalendarResult
                    .Errors);
            }

            var result = await _repository.SaveInLocal(getCalendarResult.Data);
            
            return result.IsSuccess ? getCalendarResult : OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar>.Error(result.Errors);
        }
    }
}
