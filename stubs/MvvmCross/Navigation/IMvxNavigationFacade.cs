// Stand-in for MvvmCross: turns a URL into a navigation request.
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Maps a URL (and its query values) to the view model to open. The navigation service uses
    /// the facade registered in the container.
    /// </summary>
    public interface IMvxNavigationFacade
    {
        Task<MvxViewModelRequest> BuildViewModelRequest(string url, IDictionary<string, string> currentParameters);
    }
}
