// Stand-in for MvvmCross: turns a URL into a navigation request.
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Maps a URL (and the groups of its route's match, by name) to the view model to open. The
    /// navigation service builds the facade that a route (MvxNavigationAttribute) names.
    /// </summary>
    public interface IMvxNavigationFacade
    {
        Task<MvxViewModelRequest> BuildViewModelRequest(string url, IDictionary<string, string> currentParameters);
    }
}
