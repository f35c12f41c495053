/*
 * Declares resume and sleep hooks that a view model can implement.
 */
namespace Gardaria.Employee.Services.IServices
{
    public interface ILiveCycleExtendedViewModel
    {
        void OnResume();
        void OnSleep();
    }
}
