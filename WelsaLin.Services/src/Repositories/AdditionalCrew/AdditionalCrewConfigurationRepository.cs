/*
 * Holds one additional crew configuration in SQLite through the SqLiteRepository base and fetches
 * fresh copies from the notify API. The API read goes through IApiCaller.ExecuteAsync, which hands
 * a token string to the handler call. The local read returns the first stored row with its
 * children, or AdditionalCrewConfiguration.Empty when there is none. Saving removes all stored
 * rows through DeleteAllAsync before inserting the new configuration with its children.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.AdditionalCrew.Services;
using WelsaLin.Domain.AdditionalCrew.ValueObject;
using WelsaLin.Services.Repositories.Base;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;

namespace WelsaLin.Services.Repositories.AdditionalCrew
{
    public class AdditionalCrewConfigurationRepository :
        SqLiteRepository<Domain.AdditionalCrew.ValueObject.AdditionalCrewConfiguration>,
        IAdditionalCrewConfigurationRepository
    {
        private readonly IApiCaller _apiCaller;
        private readonly INotifyApiHandler _notifyApiHandler;

        #region Constructor
        /// <summary>
        /// Both collaborators arrive through the constructor rather than from the container, so the
        /// caller must supply them.
        /// </summary>
        public AdditionalCrewConfigurationRepository(INotifyApiHandler notifyApiHandler, IApiCaller apiCaller)
        {
            _notifyApiHandler = notifyApiHandler;
            _apiCaller = apiCaller;
        }
        #endregion

        #region Methods
        public async Task<OperationResult<Domain.AdditionalCrew.ValueObject.AdditionalCrewConfiguration>> GetAdditionalCrewConfigurationFromApiAsync()
        {
            // The lambda gets its token from ExecuteAsync, and the OperationResult that
            // ExecuteAsync produces is returned unchanged.
            return await _apiCaller.ExecuteAsync(async (string token) => await _notifyApiHandler.GetAdditonalCrewConfigurationAsync(token));
        }

        public async Task<OperationResult<Domain.AdditionalCrew.ValueObject.AdditionalCrewConfiguration>> GetAdditionalCrewConfigurationFromLocalAsync()
        {
            OperationResult<System.Collections.Generic.IEnumerable<Domain.AdditionalCrew.ValueObject.AdditionalCrewConfiguration>> result = await GetAllWithChildrenAsync();
            if (!result.IsSuccess)
            {
                // A failed read is rewrapped with the same errors under the single-item result
                // type.
                return OperationResult<AdditionalCrewConfiguration>.Error(result.Errors);
            }

            // An empty table yields a success carrying AdditionalCrewConfiguration.Empty instead
            // of an error. When several rows exist, only the first is returned.
            return OperationResult<AdditionalCrewConfiguration>.Success(result.Data.FirstOrDefault() ?? Domain.AdditionalCrew.ValueObject.AdditionalCrewConfiguration.Empty);
        }

        public async Task<OperationResult<bool>> SaveAdditionalCrewConfigurationAsync(Domain.AdditionalCrew.ValueObject.AdditionalCrewConfiguration additionalCrewConfiguration)
        {
            // Deletion comes first, and if it fails the save stops there and the existing rows are
            // kept.
            OperationResult<bool> deleteResult = await DeleteAllAsync();
            if (!deleteResult.IsSuccess)
            {
                return OperationResult<bool>.Error(deleteResult.Errors);
            }
            await InsertOrUpdateWithChildrenAsync(additionalCrewConfiguration);
            return OperationResult<bool>.Success(true);
        }
        #endregion
    }
}
