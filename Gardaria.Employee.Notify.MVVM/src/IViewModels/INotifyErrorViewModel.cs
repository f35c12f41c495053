using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    /// <summary>
    /// Error report form of the crew area.
    /// </summary>
    public interface INotifyErrorViewModel : IMvxViewModel
    {
    }
}
