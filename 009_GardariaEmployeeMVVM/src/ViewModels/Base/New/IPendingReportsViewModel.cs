using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.MVVM.ViewModels.Base.New
{
    /// <summary>
    /// Contract for the list of sent and pending reports, with resending of the pending ones.
    /// </summary>
    public interface IPendingReportsViewModel : IMvxViewModel
    {
        bool IsSendingReport { get; }

        IMvxAsyncCommand SendPendingReportsCommand { get; }
    }
}
