// Stand-in for MvvmCross: the presenter contract the navigation service shows and closes views through.
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    public interface IMvxViewPresenter
    {
        /// <summary>Creates and shows the view of the requested view model.</summary>
        Task<bool> Show(MvxViewModelRequest request);

        /// <summary>Removes the view of <paramref name="viewModel"/>; false when it is not shown.</summary>
        Task<bool> Close(IMvxViewModel viewModel);
    }
}
