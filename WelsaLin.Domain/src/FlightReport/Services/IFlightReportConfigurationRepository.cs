/*
 * Declares two async getters for FlightReportConfiguration and a save taking that type, each
 * answering through OperationResult.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.FlightReport.ValueObject;

namespace WelsaLin.Domain.FlightReport.Services
{
    public interface IFlightReportConfigurationRepository
    {
        Task<OperationResult<FlightReportConfiguration>> GetConfigurationFromLocalAsync();

        Task<OperationResult<FlightReportConfiguration>> GetConfigurationFromApiAsync();

        Task<OperationResult<bool>> SaveConfigurationAsync(FlightReportConfiguration configuration);
    }
}
