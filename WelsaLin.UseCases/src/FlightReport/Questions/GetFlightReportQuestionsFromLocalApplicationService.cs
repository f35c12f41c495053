/*
 * Reads flight report questions from local storage only. ExecuteAsync returns the repository's
 * GetQuestionsFromLocalAsync result unchanged, with no call to the API and no special handling
 * when the read fails.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.FlightReport.Services;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;

namespace WelsaLin.UseCases.FlightReport.Questions
{
    public class GetFlightReportQuestionsFromLocalApplicationService
    {
        private readonly IFlightReportQuestionsRepository _questionsRepository;

        public GetFlightReportQuestionsFromLocalApplicationService(IFlightReportQuestionsRepository questionsRepository)
        {
            _questionsRepository = questionsRepository;
        }

        public async Task<OperationResult<FlightReportQuestions>> ExecuteAsync()
        {
            return await _questionsRepository.GetQuestionsFromLocalAsync();
        }
    }
}
