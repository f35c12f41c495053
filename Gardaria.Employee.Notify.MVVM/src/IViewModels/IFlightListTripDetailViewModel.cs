using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    /// <summary>
    /// Trip detail of the selected flight.
    /// </summary>
    public interface IFlightListTripDetailViewModel : IMvxViewModel
    {
    }
}
