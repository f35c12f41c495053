/*
 * Returns seats from local storage when the stored copy loaded, is not empty and is not expired.
 * Otherwise it fetches seats from the API and saves them locally before returning. On an API
 * failure the result stays failed but carries Seats.Empty, which is saved.
 */
using System;
using System.Threading.Tasks;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.AdditionalCrew.Seats.Services;
using WelsaLin.Domain.AdditionalCrew.Seats.ValueObject;

namespace WelsaLin.UseCases.AdditionalCrew.Seats
{
    public class GetSeatsFromLocalOrApiIfNeededApplicationService
    {
        private readonly ISeatsRepository _seatsRepository;

        public GetSeatsFromLocalOrApiIfNeededApplicationService(
            ISeatsRepository seatsRepository)
        {
            _seatsRepository = seatsRepository;
        }

        public virtual async Task<OperationResult<Domain.AdditionalCrew.Seats.ValueObject.Seats>> ExecuteAsync()
        {
            var seatsResult = await _seatsRepository.GetSeatsFromLocalAsync();
            if (seatsResult.IsSuccess && !seatsResult.Data.IsEmpty && !seatsResult.Data.IsExpired)
            {
                // The API is not called and nothing is saved on this path.
                return seatsResult;
            }

            seatsResult = await _seatsRepository.GetSeatsFromApiAsync();

            // Swapping in Empty keeps the failure and its errors for the caller while giving
            // SaveSeatsAsync a value to store.
            if (!seatsResult.IsSuccess)
            {
                seatsResult.Data = Domain.AdditionalCrew.Seats.ValueObject.Seats.Empty;
            }

            await _seatsRepository.SaveSeatsAsync(seatsResult.Data);

            return seatsResult;
        }
    }
}
