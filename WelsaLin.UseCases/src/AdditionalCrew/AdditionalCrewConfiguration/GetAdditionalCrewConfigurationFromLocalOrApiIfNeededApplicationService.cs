/*
 * Returns the additional-crew configuration from local storage when the stored copy loads, is not
 * empty and is not expired. Otherwise it asks the API and saves what comes back to local storage.
 * If the API call fails, the result keeps its failure but its data is replaced by the empty
 * configuration, and that empty value is what gets saved.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.AdditionalCrew.Services;
using WelsaLin.Domain.AdditionalCrew.ValueObject;

namespace WelsaLin.UseCases.AdditionalCrew.AdditionalCrewConfiguration
{
    public class GetAdditionalCrewConfigurationFromLocalOrApiIfNeededApplicationService
    {
        private readonly IAdditionalCrewConfigurationRepository _additionalCrewConfigurationRepository;

        public GetAdditionalCrewConfigurationFromLocalOrApiIfNeededApplicationService(
            IAdditionalCrewConfigurationRepository additionalCrewConfigurationRepository
            )
        {
            _additionalCrewConfigurationRepository = additionalCrewConfigurationRepository;
        }

        public virtual async Task<OperationResult<Domain.AdditionalCrew.ValueObject.AdditionalCrewConfiguration>>
            ExecuteAsync()
        {
            // First try retrieving from local storage
            var configResult = await _additionalCrewConfigurationRepository
                .GetAdditionalCrewConfigurationFromLocalAsync();

            // If not expired 
            if (configResult.IsSuccess && !configResult.Data.IsEmpty && !configResult.Data.IsExpired)
            {
                // The API is not contacted and nothing is saved on this path.
                return configResult;
            }

            // Finally try api request
            configResult = await _additionalCrewConfigurationRepository
                .GetAdditionalCrewConfigurationFromApiAsync();

            // A failed API result keeps IsSuccess false and its errors. Only its Data is swapped,
            // so the save below always receives a configuration value, and the caller gets a
            // failure carrying Empty.
            if (!configResult.IsSuccess)
            {
                configResult.Data = Domain.AdditionalCrew.ValueObject.AdditionalCrewConfiguration.Empty;
            }

            // Save result on local storage for future requests
            await _additionalCrewConfigurationRepository.SaveAdditionalCrewConfigurationAsync(
                configResult.Data);

            // Both an API success and an API failure reach this point after the save. A failed
            // save is not checked here.
            return configResult;
        }
    }
}
