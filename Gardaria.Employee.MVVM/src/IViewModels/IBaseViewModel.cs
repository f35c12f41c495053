/*
 * Contract with a single hook that views call once they have appeared.
 */
namespace Gardaria.Employee.MVVM.IViewModels
{
    public interface IBaseViewModel
    {
        void ViewAppeared();
    }
}
