/*
 * Fetches flight report questions from the remote API and saves them locally.
 * FlightReportQuestions.Empty is substituted when the fetch fails, so an empty set is what gets
 * saved.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.FlightReport.Services;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;

namespace WelsaLin.UseCases.FlightReport.Questions
{
    public class GetFlightReportQuestionsFromApiApplicationService
    {
        private readonly IFlightReportQuestionsRepository _questionsRepository;

        public GetFlightReportQuestionsFromApiApplicationService(IFlightReportQuestionsRepository questionsRepository)
        {
            _questionsRepository = questionsRepository;
        }

        public async Task<OperationResult<FlightReportQuestions>> ExecuteAsync()
        {
            var questionsResult = await _questionsRepository.GetQuestionsFromApiAsync();
            if (!questionsResult.IsSuccess)
            {
                questionsResult.Data = FlightReportQuestions.Empty;
            }

            // Unlike the aircraft and airport refreshes, a failed save is ignored here and the
            // fetch result is always returned.
            _ = await _questionsRepository.SaveQuestionsAsync(questionsResult.Data);
            return questionsResult;
        }
    }
}
