/*
 * Declares two async getters for FlightReportQuestions and a save taking that type, each answering
 * through OperationResult.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;

namespace WelsaLin.Domain.FlightReport.Services
{
    public interface IFlightReportQuestionsRepository
    {
        Task<OperationResult<FlightReportQuestions>> GetQuestionsFromLocalAsync();

        Task<OperationResult<FlightReportQuestions>> GetQuestionsFromApiAsync();

        Task<OperationResult<bool>> SaveQuestionsAsync(FlightReportQuestions questions);
    }
}
