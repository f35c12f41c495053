/*
 * Stores the additional crew Seats value in SQLite and retrieves it from the notify API.
 * GetSeatsFromApiAsync calls the API through IApiCaller with a token and rewraps the outcome.
 * GetSeatsFromLocalAsync returns the first stored row with its children, or Seats.Empty.
 * SaveSeatsAsync deletes the given seats entry and then inserts or updates it with its children,
 * stopping at the first step that fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.AdditionalCrew.Seats.Services;
using WelsaLin.Domain.AdditionalCrew.Seats.ValueObject;
using WelsaLin.Services.Repositories.Base;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;

namespace WelsaLin.Services.Repositories.AdditionalCrew.Seats
{
    public class SeatsRepository : SqLiteRepository<Domain.AdditionalCrew.Seats.ValueObject.Seats>, ISeatsRepository
    {
        #region Private Properties
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;

        /// <summary>
        /// Both dependencies are passed in by the caller, not resolved from the container.
        /// </summary>
        public SeatsRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }
        #endregion

        #region ISeatsRepository Methods
        public async Task<OperationResult<Domain.AdditionalCrew.Seats.ValueObject.Seats>> GetSeatsFromLocalAsync()
        {
            OperationResult<IEnumerable<Domain.AdditionalCrew.Seats.ValueObject.Seats>> result = await GetAllWithChildrenAsync();
            if (!result.IsSuccess)
            {
                return OperationResult<Domain.AdditionalCrew.Seats.ValueObject.Seats>.Error(result.Errors);
            }
            
            // With no stored rows the result is still a success, carrying Seats.Empty. When
            // several rows exist, only the first one comes back.
            return OperationResult<Domain.AdditionalCrew.Seats.ValueObject.Seats>.Success(result.Data.FirstOrDefault() ?? Domain.AdditionalCrew.Seats.ValueObject.Seats.Empty);
        }

        public async Task<OperationResult<Domain.AdditionalCrew.Seats.ValueObject.Seats>> GetSeatsFromApiAsync()
        {
            // Errors from a failed call are copied into a new Error result, and the data from a
            // successful call into a new Success result.
            OperationResult<Domain.AdditionalCrew.Seats.ValueObject.Seats> apiResult = await _caller.ExecuteAsync(async (string token) => await _api.GetSeatsRequestAsync(token));
            if (!apiResult.IsSuccess)
            {
                return OperationResult<Domain.AdditionalCrew.Seats.ValueObject.Seats>.Error(apiResult.Errors);
            }
            return OperationResult<Domain.AdditionalCrew.Seats.ValueObject.Seats>.Success(apiResult.Data);
        }

        public async Task<OperationResult<bool>> SaveSeatsAsync(Domain.AdditionalCrew.Seats.ValueObject.Seats seats)
        {
            // DeleteAsync receives only the seats being saved, unlike the DeleteAllAsync used for
            // the crew configuration. A failed delete ends the save before anything is inserted.
            OperationResult<bool> result = await DeleteAsync(seats);
            if (!result.IsSuccess)
            {
                return OperationResult<bool>.Error(result.Errors);
            }
            OperationResult<DataBaseActionDataItem<Domain.AdditionalCrew.Seats.ValueObject.Seats>> insertResult = await InsertOrUpdateWithChildrenAsync(seats);
            if (!insertResult.IsSuccess)
            {
                return OperationResult<bool>.Error(insertResult.Errors);
            }
            // By this point the insert has succeeded, so this yields Success(true).
            return insertResult.IsSuccess ? OperationResult<bool>.Success(true) : OperationResult<bool>.Error(insertResult.Errors);
        }
        #endregion
    }
}
