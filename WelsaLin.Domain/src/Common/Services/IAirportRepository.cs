/*
 * Declares two async getters for an Airport sequence and a save taking that same sequence, each
 * answering through OperationResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.Domain.Common.Services
{
    public interface IAirportRepository
    {
        Task<OperationResult<IEnumerable<Airport>>> GetAirportsFromLocalAsync();

        Task<OperationResult<IEnumerable<Airport>>> GetAirportsFromApiAsync();

        Task<OperationResult<bool>> SaveAirportsAsync(IEnumerable<Airport> airports);
    }
}
