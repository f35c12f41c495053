/*
 * Submits a hop-on route request for the current crew member, who is taken as the first user the
 * management service returns. Nothing is returned to the caller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.HopOn.Services;
using WelsaLin.Domain.HopOn.ValueObject;

namespace WelsaLin.UseCases.HopOn
{
    public class RequestHopOnRoutesApplicationService
    {
        private readonly IManagementUser _managementUser;
        readonly IHopOnRouteRepository _hopOnRouteRepository;
        public RequestHopOnRoutesApplicationService(IHopOnRouteRepository hopOnRouteRepository, IManagementUser managementUser)
        {
            _hopOnRouteRepository = hopOnRouteRepository;
            _managementUser = managementUser;
        }

        public async Task ExecuteAsync(HopOnRoute route)
        {
            var user = (await _managementUser.GetAll()).FirstOrDefault();

            // Only the route's UncrewedDutyKey is sent with the crew id; the rest of the
            // HopOnRoute object is not used here.
            await _hopOnRouteRepository.RequestRouteAsync(user.CrewData.CrewId, route.UncrewedDutyKey);
        }
    }
}
