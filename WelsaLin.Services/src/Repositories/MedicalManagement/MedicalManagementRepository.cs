/*
 * Sends medical leave actions to the notify API (create, update and discharge) and reads the
 * medical configuration. Each call goes through IApiCaller, which supplies the token and returns
 * an OperationResult. Each write builds a request object from a MedicalLeave and copies its files
 * as name and content pairs.
 */
namespace WelsaLin.Services.Repositories.MedicalManagement
{
    using System.Linq;
    using System.Threading.Tasks;

    using Gardaria.Employee.BL.IManagement;
    using Gardaria.Employee.Notify.Api.Contracts;
    using Gardaria.Employee.Notify.Api.Entities.Request.ManagementMedicalLeave;

    using WelsaLin.CrossCutting.ComponentModel;
    using WelsaLin.Domain.MedicalManagement.ValueObject;
    using WelsaLin.Domain.MedicalManagement.Services;

    public class MedicalManagementRepository : IMedicalManagementRepository
    {
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;

        public MedicalManagementRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        /// <summary>
        /// A discharge sends the leave id and uses the leave's EndDate as the end date.
        /// medicalLeave.Files must not be null, because Select throws ArgumentNullException when
        /// the request is built.
        /// </summary>
        public async Task<OperationResult<bool>> DischargeMedicalLeaveAsync(MedicalLeave medicalLeave)
        {
            return await _caller.ExecuteAsync((token) =>
                _api.DischargeMedicalLeaveAsync(
                    token,
                    new DischargeMedicalLeaveRequest()
                    {
                        MedicalLeaveId = medicalLeave.Id,
                        EndDate = medicalLeave.EndDate,
                        Files = medicalLeave.Files.Select(f => new MedicalLeaveFileRequest { Name = f.Name, Content = f.Content })
                    }));
        }

        /// <summary>
        /// An update sends the same fields as a discharge, but the end date goes into NewEndDate.
        /// The file projection is lazy and runs only when the request's Files is enumerated.
        /// </summary>
        public async Task<OperationResult<bool>> UpdateMedicalLeaveAsync(MedicalLeave medicalLeave)
        {
            return await _caller.ExecuteAsync((token) =>
                _api.UpdateMedicalLeaveAsync(
                    token,
                    new UpdateMedicalLeaveRequest()
                    {
                        MedicalLeaveId = medicalLeave.Id,
                        NewEndDate = medicalLeave.EndDate,
                        Files = medicalLeave.Files.Select(f => new MedicalLeaveFileRequest { Name = f.Name, Content = f.Content }),
                    }));
        }

        /// <summary>
        /// Country and crew id are passed on exactly as given. The caller's OperationResult holding
        /// the configuration is returned directly.
        /// </summary>
        public async Task<OperationResult<MedicalConfiguration>> GetConfigurationAsync(string country, int crewId)
        {
            return await _caller.ExecuteAsync(async (token) =>
                await _api.GetMedicalConfigurationAsync(token, country, crewId));
        }

        /// <summary>
        /// A new leave carries no id. Instead it sends the begin and end dates, country, crew id,
        /// files and the NotifyToCrewControl flag taken from the MedicalLeave.
        /// </summary>
        public async Task<OperationResult<bool>> SendMedicalLeaveAsync(MedicalLeave medicalLeave)
        {
            return await _caller.ExecuteAsync(
                (token) => _api.SendMedicalLeaveAsync(
                    token,
                    new CreateMedicalLeaveRequest
                    {
                        BeginDate = medicalLeave.BeginDate,
                        EndDate = medicalLeave.EndDate,
                        Country = medicalLeave.Country,
                        CrewId = medicalLeave.CrewId,
                        Files = medicalLeave.Files.Select(f => new MedicalLeaveFileRequest { Name = f.Name, Content = f.Content }),
                        NotifyToCrewControl = medicalLeave.NotifyToCrewControl
                    }));
        }
    }
}
