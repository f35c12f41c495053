/*
 * Keeps one qualification card in the local store and fetches a crew member's card from the notify
 * API. The API path passes _apiCaller a delegate that receives a token. The local path loads every
 * stored card and keeps the first. Saving deletes all stored cards before inserting the new one,
 * so earlier cards are cleared first.
 */
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.QualificationCard.Services;

namespace WelsaLin.Services.Repositories.QualificationCard
{
    public class QualificationCardRepository : WelsaLin.Services.Repositories.Base.SqLiteRepository<Domain.QualificationCard.ValueObject.QualificationCard>, IQualificationCardRepository
    {
        private readonly IApiCaller _apiCaller;
        private readonly INotifyApiHandler _notifyApiHandler;

        public QualificationCardRepository(INotifyApiHandler notifyApiHandler, IApiCaller apiCaller)
        {
            _notifyApiHandler = notifyApiHandler;
            _apiCaller = apiCaller;
        }

        /// <summary>
        /// crewId goes to the API as its decimal string. The token comes from _apiCaller when it
        /// runs the delegate, so this method never obtains one itself.
        /// </summary>
        public async Task<OperationResult<Domain.QualificationCard.ValueObject.QualificationCard>> GetQualificationCardFromApiAsync(int crewId)
        {
            return await _apiCaller.ExecuteAsync(
                async (string token) => await _notifyApiHandler.GetQualificationCardAsync(crewId.ToString(), token));
        }

        public async Task<OperationResult<Domain.QualificationCard.ValueObject.QualificationCard>> GetQualificationCardFromLocalAsync()
        {
            var localResult = await GetAllWithChildrenAsync();
            if (!localResult.IsSuccess)
            {
                return OperationResult<Domain.QualificationCard.ValueObject.QualificationCard>.Error(localResult.Errors);

            }

            // An empty store still succeeds. FirstOrDefault yields null and
            // QualificationCard.Empty is returned, so callers test IsEmpty rather than null.
            return OperationResult<Domain.QualificationCard.ValueObject.QualificationCard>.Success(localResult.Data.FirstOrDefault() ?? Domain.QualificationCard.ValueObject.QualificationCard.Empty);
        }

        public async Task<OperationResult<bool>> SaveInLocalAsync(Domain.QualificationCard.ValueObject.QualificationCard qualificationCard)
        {
            // If the delete fails, its errors are returned and the new card is never inserted.
            var removeResult = await DeleteAllAsync();
            if (!removeResult.IsSuccess)
            {
                return OperationResult<bool>.Error(removeResult.Errors);
            }

            await InsertOrUpdateWithChildrenAsync(qualificationCard);

            return OperationResult<bool>.Success(true);
        }
    }
}
