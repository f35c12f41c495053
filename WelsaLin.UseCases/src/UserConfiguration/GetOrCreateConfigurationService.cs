/*
 * Returns the locally stored user configuration for a given name, creating and saving one when the
 * stored value is empty. A read failure is passed back as an error, and a non-empty configuration
 * is returned as is. Otherwise the empty configuration gets its Name from the enum's description
 * and is saved. It is returned only if that save succeeds.
 */
using System;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.UserConfiguration.Services;
using WelsaLin.Domain.UserConfiguration.ValueObject;

namespace WelsaLin.UseCases.UserConfiguration
{
    public class GetOrCreateConfigurationService
    {
        readonly IUserConfigurationRepository _userConfigurationRepository;

        public GetOrCreateConfigurationService( IUserConfigurationRepository userConfigurationRepository)
        {
            _userConfigurationRepository = userConfigurationRepository;
        }

        public async Task<OperationResult<WelsaLin.Domain.UserConfiguration.ValueObject.UserConfiguration>> ExecuteAsync(UserConfigurations userConfigurationName)
        {
            var getFromLocalResult = await _userConfigurationRepository.GetFromLocal(userConfigurationName);

            if (!getFromLocalResult.IsSuccess)
            {
                return OperationResult<Domain.UserConfiguration.ValueObject.UserConfiguration>.Error(getFromLocalResult.Errors);
            }

            // The code writes to this object when IsEmpty is true, so the repository must return a
            // non-null configuration on success.
            var safeConfiguration = getFromLocalResult.Data;

            if (!safeConfiguration.IsEmpty)
            {
                return OperationResult<Domain.UserConfiguration.ValueObject.UserConfiguration>.Success(safeConfiguration);
            }

            // Example: an enum value whose description is "Theme" is saved with Name "Theme".
            // Nothing else on the empty configuration is set before saving.
            safeConfiguration.Name = userConfigurationName.GetDescription();


            var saveInLocalResult = await _userConfigurationRepository.SaveInLocal(safeConfiguration);

            // If saving fails, only the save errors are returned and the named configuration is
            // dropped.
            return saveInLocalResult.IsSuccess 
                ? OperationResult<Domain.UserConfiguration.ValueObject.UserConfiguration>.Success(safeConfiguration) 
                : OperationResult<Domain.UserConfiguration.ValueObject.UserConfiguration>.Error(saveInLocalResult.Errors);
        }
    }
}
