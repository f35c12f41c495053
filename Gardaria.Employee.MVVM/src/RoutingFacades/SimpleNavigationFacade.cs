/*
 * Resolves every navigation URL to the same request: a null view model type, an empty bundle and
 * null presentation values. The URL and current parameters are ignored, and the task returned is
 * already completed.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.MVVM.RoutingFacades
{
    public class SimpleNavigationFacade : IMvxNavigationFacade
    {
        public Task<MvxViewModelRequest> BuildViewModelRequest(string url, IDictionary<string, string> currentParameters)
        {
            return Task.FromResult<MvxViewModelRequest>(new MvxViewModelRequest(
                                                            null,
                                                            new MvxBundle(),
                                                            null));
        }
    }
}
