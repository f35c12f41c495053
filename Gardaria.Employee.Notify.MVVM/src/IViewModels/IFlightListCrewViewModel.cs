using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    /// <summary>
    /// Crew list of the selected flight.
    /// </summary>
    public interface IFlightListCrewViewModel : IMvxViewModel
    {
    }
}
