using MvvmCross.ViewModels;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby
{
    /// <summary>
    /// Contract for the screen that explains where the card security code is printed; the page
    /// shows fixed texts only.
    /// </summary>
    public interface ITravelsCvvExplanationViewModel : IMvxViewModel
    {
    }
}
