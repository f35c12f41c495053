/*
 * Adds no state or behaviour of its own to BaseViewModel and implements
 * IDrawingTrajectoryViewModel with an empty constructor.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    using Gardaria.Employee.MVVM.ViewModels.Base.New;
    using Gardaria.Employee.Notify.MVVM.IViewModels;

    public class DrawingTrajectoryViewModel : BaseViewModel, IDrawingTrajectoryViewModel
    {
        public DrawingTrajectoryViewModel()
        {
        }
    }
}
