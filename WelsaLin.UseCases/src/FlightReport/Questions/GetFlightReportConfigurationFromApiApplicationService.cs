/*
 * Fetches the flight report configuration from the remote API and saves it locally. A failed fetch
 * has its data replaced with FlightReportConfiguration.Empty, which is then saved.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.FlightReport.Services;
using WelsaLin.Domain.FlightReport.ValueObject;

namespace WelsaLin.UseCases.FlightReport.Questions
{
    public class GetFlightReportConfigurationFromApiApplicationService
    {
        private readonly IFlightReportConfigurationRepository _configurationRepository;

        public GetFlightReportConfigurationFromApiApplicationService(
            IFlightReportConfigurationRepository configurationRepository)
        {
            _configurationRepository = configurationRepository;
        }

        public async Task<OperationResult<FlightReportConfiguration>> ExecuteAsync()
        {
            var configurationResult = await _configurationRepository.GetConfigurationFromApiAsync();
            if (!configurationResult.IsSuccess)
            {
                configurationResult.Data = FlightReportConfiguration.Empty;
            }

            // The save result is discarded, so the fetch result, possibly failed and holding empty
            // data, is always returned whatever the save did.
            _ = await _configurationRepository.SaveConfigurationAsync(configurationResult.Data);
            return configurationResult;
        }
    }
}
