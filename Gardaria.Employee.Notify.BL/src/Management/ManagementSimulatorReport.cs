/*
 * Reads simulator report sections and trainees from the notify API and sends finished reports,
 * converting between entities and DTOs with ISimulatorReportConverter. Each method checks
 * IsSuccess on the API result and returns either the converted data or the API's errors inside an
 * OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Entities.DataModel.Simulator;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementSimulatorReport: ManagementNotifyBase, IManagementSimulatorReport
    {
        private readonly ISimulatorReportConverter _simulatorReportConverter;

        public ManagementSimulatorReport(ISimulatorReportConverter simulatorReportConverter)
        {
            _simulatorReportConverter = simulatorReportConverter;
        }

        public async Task<OperationResult<IEnumerable<SimulatorReportSection>>> GetSimulatorReportSectionsAsync(Trainee trainee)
        {
            // The trainee is converted to a DTO inside the call lambda. Exceptions here are not
            // caught and reach the caller.
            var resultDto = await _apiCaller.ExecuteAsync(token => _apiNotify.GetSimulatorReportSectionsAsync(token, _simulatorReportConverter.TraineeToDto(trainee)));

            return resultDto.IsSuccess ?
                OperationResult<IEnumerable<SimulatorReportSection>>.Success(_simulatorReportConverter.SectionsToEntity(resultDto.Data)) :
                OperationResult<IEnumerable<SimulatorReportSection>>.Error(resultDto.Errors);
        }

        public async Task<OperationResult<IEnumerable<Trainee>>> GetTraineesAsync(DateTime date)
        {
            // Unlike the other two methods, failures from the user lookup or the API call come
            // back as an error OperationResult instead of an exception.
            try
            {
                var user = await GetUserAsync();
                // Trainees are looked up for the current user's crew id on the given date.
                var resultDto = await _apiCaller.ExecuteAsync(token => _apiNotify.GetSimulatorTraineesByDateTimeAsync(date, user.CrewData.CrewId, token));

                return resultDto.IsSuccess ?
                    OperationResult<IEnumerable<Trainee>>.Success(_simulatorReportConverter.TraineesToEntity(resultDto.Data)) :
                    OperationResult<IEnumerable<Trainee>>.Error(resultDto.Errors);
            }
            catch(Exception ex)
            {
                return OperationResult<IEnumerable<Trainee>>.Error(ex);
            }
        }

        public async Task<OperationResult<bool>> SendReportAsync(SimulatorReport report)
        {
            var request = _simulatorReportConverter.ToRequest(report);

            var result = await _apiCaller.ExecuteAsync(token => _apiNotify.SendSimulatorReportAsync(request, token));

            // On success the result holds true, and any data in the API response is ignored.
            return result.IsSuccess ?
                OperationResult<bool>.Success(true) :
                OperationResult<bool>.Error(result.Errors);
        }
    }
}
