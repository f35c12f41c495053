/*
 * Declares async access to one AdditionalCrewConfiguration: two getters return it wrapped in
 * OperationResult, and the save takes the same type, so either getter's value can be passed
 * straight to it.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.AdditionalCrew.ValueObject;

namespace WelsaLin.Domain.AdditionalCrew.Services
{
    public interface IAdditionalCrewConfigurationRepository
    {
        Task<OperationResult<AdditionalCrewConfiguration>> GetAdditionalCrewConfigurationFromLocalAsync();

        Task<OperationResult<AdditionalCrewConfiguration>> GetAdditionalCrewConfigurationFromApiAsync();

        Task<OperationResult<bool>> SaveAdditionalCrewConfigurationAsync(AdditionalCrewConfiguration additionalCrewConfiguration);
    }
}
