using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    /// <summary>
    /// App version screen; InitializeAsync shows the installed version and when it was last
    /// checked.
    /// </summary>
    public interface IAppVersionViewModel
    {
        Task InitializeAsync();
    }
}
