/*
 * Saves a user configuration locally and rewraps the repository result. On success the boolean
 * Data goes into a new success result; on failure only the errors are copied into a new error
 * result. Nothing is validated or changed before saving.
 */
using System;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.UserConfiguration.Services;
using WelsaLin.Domain.UserConfiguration.ValueObject;

namespace WelsaLin.UseCases.UserConfiguration
{
    public class SaveConfigurationService
    {
        readonly IUserConfigurationRepository _userConfigurationRepository;

        public SaveConfigurationService(IUserConfigurationRepository userConfigurationRepository)
        {
            _userConfigurationRepository = userConfigurationRepository;
        }

        public async Task<OperationResult<bool>> ExecuteAsync(Domain.UserConfiguration.ValueObject.UserConfiguration userConfiguration)
        {
            var saveInLocalResult = await _userConfigurationRepository.SaveInLocal(userConfiguration);

            return saveInLocalResult.IsSuccess
                ? OperationResult<bool>.Success(saveInLocalResult.Data)
                : OperationResult<bool>.Error(saveInLocalResult.Errors);
        }
    }
}
