/*
 * Saves user configuration entries locally and reads one back by name. The read loads every stored
 * entry and matches on the string that GetDescription returns for the requested enum value.
 */
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.UserConfiguration.ValueObject;
using WelsaLin.Domain.UserConfiguration.Services;

namespace WelsaLin.Services.Repositories.UserConfiguration
{
    public class UserConfigurationRepository : WelsaLin.Services.Repositories.Base.SqLiteRepository<Domain.UserConfiguration.ValueObject.UserConfiguration>, IUserConfigurationRepository
    {
        public async Task<OperationResult<bool>> SaveInLocal(Domain.UserConfiguration.ValueObject.UserConfiguration userConfiguration)
        {
            var result = await InsertOrUpdateWithChildrenAsync(userConfiguration);

            // Only the insert's errors are passed on; success yields true, not the stored entity.
            return !result.IsSuccess ?
                OperationResult<bool>.Error(result.Errors) :
                OperationResult<bool>.Success(true);
        }

        public async Task<OperationResult<Domain.UserConfiguration.ValueObject.UserConfiguration>> GetFromLocal(UserConfigurations userConfigurationName)
        {
            var localResult = await GetAllWithChildrenAsync();
            if (!localResult.IsSuccess)
            {
                return OperationResult<Domain.UserConfiguration.ValueObject.UserConfiguration>.Error(localResult.Errors);
            }

            // Name is compared with exact string equality. If several entries share a name, the
            // first returned wins. If none matches, the result is success with
            // UserConfiguration.Empty, never an error.
            return OperationResult<Domain.UserConfiguration.ValueObject.UserConfiguration>.Success(localResult.Data.FirstOrDefault(cfg => cfg.Name == userConfigurationName.GetDescription()) ?? Domain.UserConfiguration.ValueObject.UserConfiguration.Empty);
        }
    }
}
