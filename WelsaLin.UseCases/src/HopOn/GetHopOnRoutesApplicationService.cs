/*
 * Lists hop-on routes for the current crew member. The first user returned by the management user
 * service supplies the crew id, which is handed to the route repository's GetAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.HopOn.Services;
using WelsaLin.Domain.HopOn.ValueObject;

namespace WelsaLin.UseCases.HopOn
{
    public class GetHopOnRoutesApplicationService
    {
		private readonly IManagementUser _managementUser;
        readonly IHopOnRouteRepository _hopOnRouteRepository;

        public GetHopOnRoutesApplicationService(IHopOnRouteRepository hopOnRouteRepository, IManagementUser managementUser)
        {
            _hopOnRouteRepository = hopOnRouteRepository;
            _managementUser = managementUser;
        }

        public virtual async Task<IEnumerable<HopOnRoute>> ExecuteAsync()
        {
            // Only the first user in the returned collection is used; any others are ignored.
            var user = (await _managementUser.GetAll()).FirstOrDefault();

            return await _hopOnRouteRepository.GetAsync(user.CrewData.CrewId);
        }
    }
}
