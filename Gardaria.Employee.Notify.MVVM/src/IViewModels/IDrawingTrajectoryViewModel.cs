using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    /// <summary>
    /// Screen that draws a flight trajectory.
    /// </summary>
    public interface IDrawingTrajectoryViewModel : IMvxViewModel
    {
    }
}
