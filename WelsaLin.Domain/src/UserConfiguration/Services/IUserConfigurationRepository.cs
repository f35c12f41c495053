/*
 * Declares local save and lookup of UserConfiguration values, with the lookup keyed by a
 * UserConfigurations enum value.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.UserConfiguration.ValueObject;

namespace WelsaLin.Domain.UserConfiguration.Services
{
    public interface IUserConfigurationRepository
    {
        Task<OperationResult<bool>> SaveInLocal(ValueObject.UserConfiguration userConfiguration);

        /// <summary>
        /// CalendarSettings and CalendarTimeZone share one value, so both request the same entry.
        /// </summary>
        Task<OperationResult<ValueObject.UserConfiguration>> GetFromLocal(UserConfigurations userConfigurationName);
    }
}
