/*
 * Fetches flight report questions from the remote API or from local SQLite storage, and replaces
 * the stored copy when saving. The API path calls GetFlightReportQuestionsAsync with the token
 * that _caller.ExecuteAsync supplies, then maps the response with ToEntity. The local path keeps
 * only the first stored record and falls back to FlightReportQuestions.Empty. Each failure passes
 * on the Errors of the underlying result inside an OperationResult error.
 */
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Api.Entities.Extensions;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.FlightReport.Services;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;
using WelsaLin.Services.Repositories.Base;

namespace WelsaLin.Services.Repositories.FlightReport
{
    public class FlightReportQuestionsRepository : SqLiteRepository<FlightReportQuestions>, IFlightReportQuestionsRepository
    {
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;
        public FlightReportQuestionsRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        /// <summary>
        /// A failed API result is returned as an error before ToEntity is reached.
        /// </summary>
        public async Task<OperationResult<FlightReportQuestions>> GetQuestionsFromApiAsync()
        {
            var result = await _caller.ExecuteAsync(async (string token) =>
            {
                return await _api.GetFlightReportQuestionsAsync(token);
            });
            if (!result.IsSuccess)
            {
                return OperationResult<FlightReportQuestions>.Error(result.Errors);
            }
            return OperationResult<FlightReportQuestions>.Success(result.Data.ToEntity());
        }

        public async Task<OperationResult<FlightReportQuestions>> GetQuestionsFromLocalAsync()
        {
            var result = await GetAllWithChildrenAsync();
            if (!result.IsSuccess)
            {
                return OperationResult<FlightReportQuestions>.Error(result.Errors);
            }
            // When no questions are stored, the success result carries FlightReportQuestions.Empty
            // instead of null.
            var questions = result.Data.FirstOrDefault();
            return OperationResult<FlightReportQuestions>.Success(questions ?? FlightReportQuestions.Empty);
        }

        /// <summary>
        /// All rows are deleted and then the given questions are inserted through
        /// InsertOrUpdateWithChildrenAsync, and a failed delete returns its errors without
        /// inserting.
        /// </summary>
        public async Task<OperationResult<bool>> SaveQuestionsAsync(FlightReportQuestions questions)
        {
            // DELETE EXISTING ITEMS
            var deleteResult = await DeleteAllAsync();
            if (!deleteResult.IsSuccess)
            {
                return OperationResult<bool>.Error(deleteResult.Errors);
            }

            var insertResult = await InsertOrUpdateWithChildrenAsync(questions);
            if (!insertResult.IsSuccess)
            {
                return OperationResult<bool>.Error(insertResult.Errors);
            }
            return OperationResult<bool>.Success(true);
        }
    }
}
