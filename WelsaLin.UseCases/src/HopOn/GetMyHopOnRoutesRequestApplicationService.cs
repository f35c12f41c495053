/*
 * Fetches the hop-on routes the current crew member has requested. The crew id comes from the
 * first user the management service returns and is passed to the repository's GetMyRequestAsync.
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
    public class GetMyHopOnRoutesRequestApplicationService
    {
        private readonly IManagementUser _managementUser;
        readonly IHopOnRouteRepository _hopOnRouteRepository;

        public GetMyHopOnRoutesRequestApplicationService(IHopOnRouteRepository hopOnRouteRepository,IManagementUser managementUser)
        {
            _managementUser = managementUser;
            _hopOnRouteRepository = hopOnRouteRepository;
        }

        public virtual async Task<IEnumerable<HopOnRoute>> ExecuteAsync()
        {
            // FirstOrDefault picks the first user; any other users returned by GetAll are ignored.
            var user = (await _managementUser.GetAll()).FirstOrDefault();
            
            return await _hopOnRouteRepository.GetMyRequestAsync(user.CrewData.CrewId);
        }
    }
}
