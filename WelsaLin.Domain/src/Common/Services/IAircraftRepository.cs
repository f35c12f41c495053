/*
 * Declares two async getters for an Aircraft sequence and a save taking that same sequence, each
 * answering through OperationResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.Domain.Common.Services
{
    public interface IAircraftRepository
    {
        Task<OperationResult<IEnumerable<Aircraft>>> GetAircraftsFromLocalAsync();

        Task<OperationResult<IEnumerable<Aircraft>>> GetAircraftsFromApiAsync();

        Task<OperationResult<bool>> SaveAircraftsAsync(IEnumerable<Aircraft> aircrafts);
    }
}
