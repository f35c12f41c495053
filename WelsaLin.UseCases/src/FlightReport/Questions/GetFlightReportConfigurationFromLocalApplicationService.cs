/*
 * Reads the flight report configuration from local storage only. ExecuteAsync returns the
 * repository's GetConfigurationFromLocalAsync result as it comes, with no API call and no fallback
 * when the read fails.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.FlightReport.Services;
using WelsaLin.Domain.FlightReport.ValueObject;

namespace WelsaLin.UseCases.FlightReport.Questions
{
    public class GetFlightReportConfigurationFromLocalApplicationService
    {
        private readonly IFlightReportConfigurationRepository _configurationRepository;

        public GetFlightReportConfigurationFromLocalApplicationService(
            IFlightReportConfigurationRepository configurationRepository)
        {
            _configurationRepository = configurationRepository;
        }

        public async Task<OperationResult<FlightReportConfiguration>> ExecuteAsync()
        {
            return await _configurationRepository.GetConfigurationFromLocalAsync();
        }
    }
}
