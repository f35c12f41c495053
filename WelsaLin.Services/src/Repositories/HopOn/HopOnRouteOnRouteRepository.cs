/*
 * Reads hop-on routes and the crew member's own hop requests from the notify API, and submits new
 * route requests. Every call goes through the shared IApiCaller, which passes a token into the
 * lambda that calls INotifyApiHandler. Read results are mapped to domain HopOnRoute objects
 * through ToEntity.
 */
namespace WelsaLin.Services.Repositories.HopOn
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Gardaria.Employee.BL.IManagement;
    using Gardaria.Employee.Notify.Api.Contracts;
    using Gardaria.Employee.Notify.Api.Entities.Request.Hop;
    using Gardaria.Employee.Notify.Api.Entities.Extensions;

    using WelsaLin.Domain.HopOn.Services;
    using WelsaLin.Domain.HopOn.ValueObject;

    public class HopOnRouteOnRouteRepository : IHopOnRouteRepository
    {
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;

        public HopOnRouteOnRouteRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        /// <summary>
        /// Each API item becomes a domain route through ToEntity. Select is lazy, so the mapping
        /// runs only when the caller enumerates the result.
        /// </summary>
        public async Task<IEnumerable<HopOnRoute>> GetAsync(int crewId)
        {
            var hopOnRoutes = await _caller.ExecuteAsync(
                (token) => _api.GetHopOnRoutesAsync(token, crewId));
            return hopOnRoutes.Select(r => r.ToEntity());
        }

        /// <summary>
        /// Works the same way as GetAsync, but against the crew member's own hop requests rather
        /// than the available routes.
        /// </summary>
        public async Task<IEnumerable<HopOnRoute>> GetMyRequestAsync(int crewId)
        {
            var hopOnAssignment = await _caller.ExecuteAsync(
                (token) => _api.GetMyHopRequestAsync(token, crewId));
            return hopOnAssignment.Select(r => r.ToEntity());
        }

        /// <summary>
        /// One HopOnRequest pairs the crew id with the uncrewed duty key and is sent as it is.
        /// Whatever the caller returns is ignored.
        /// </summary>
        public async Task RequestRouteAsync(int crewId, string uncrewedPublishedDutyId)
        {
            var request = new HopOnRequest()
            {
                CrewId = crewId,
                UncrewedDutyKey = uncrewedPublishedDutyId,
            };
            await _caller.ExecuteAsync(
                (token) => _api.RequestHopRouteAsync(token, request));
        }
    }
}
