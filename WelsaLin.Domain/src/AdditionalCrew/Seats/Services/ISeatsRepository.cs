/*
 * Defines how seat data is read from local storage or from the API, and how it is saved, each call
 * wrapping its result in an OperationResult.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;

namespace WelsaLin.Domain.AdditionalCrew.Seats.Services
{
    public interface ISeatsRepository
    {
        Task<OperationResult<ValueObject.Seats>> GetSeatsFromLocalAsync();

        Task<OperationResult<ValueObject.Seats>> GetSeatsFromApiAsync();

        Task<OperationResult<bool>> SaveSeatsAsync(ValueObject.Seats seats);
    }
}
