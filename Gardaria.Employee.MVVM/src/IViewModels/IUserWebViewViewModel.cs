/*
 * Web view contract with three steps: load the user, load the URL, and prepare a document.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.MVVM.IViewModels
{
    public interface IUserWebViewViewModel
    {
        Task LoadUser();

        void LoadUrl();

        Task PrepareDocument();
    }
}
