using MvvmCross.ViewModels;

namespace Gardaria.Employee.MVVM.ViewModels.Base.New
{
    /// <summary>
    /// Contract for the screen where a trajectory is drawn; it adds nothing to the view model
    /// lifecycle.
    /// </summary>
    public interface IDrawingTrajectoryViewModel : IMvxViewModel
    {
    }
}
