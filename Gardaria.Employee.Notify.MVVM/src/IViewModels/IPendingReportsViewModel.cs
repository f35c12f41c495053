using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    /// <summary>
    /// List of the reports saved locally and still waiting to be sent.
    /// </summary>
    public interface IPendingReportsViewModel : IMvxViewModel
    {
    }
}
