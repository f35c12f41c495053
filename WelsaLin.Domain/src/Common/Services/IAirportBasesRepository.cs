/*
 * Declares two async getters for AirportBases and a save taking that type, each wrapped in
 * OperationResult.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.Domain.Common.Services
{
    public interface IAirportBasesRepository
    {
        Task<OperationResult<AirportBases>> GetBasesFromApiAsync();

        Task<OperationResult<AirportBases>> GetBasesFromLocalAsync();

        Task<OperationResult<bool>> SaveBasesAsync(AirportBases bases);
    }
}
