/*
 * Declares hop-on route calls by crew id returning plain tasks without OperationResult;
 * RequestRouteAsync also takes a duty id string and yields no value.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.Domain.HopOn.ValueObject;

namespace WelsaLin.Domain.HopOn.Services
{
    public interface IHopOnRouteRepository
    {
        Task<IEnumerable<HopOnRoute>> GetAsync(int crewId);
        Task<IEnumerable<HopOnRoute>> GetMyRequestAsync(int crewId);
        Task RequestRouteAsync(int crewId, string uncrewedPublishedDutyId);
    }
}
