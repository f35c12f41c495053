/*
 * Three members for producing an order document: a synchronous URL load, plus async loading of the
 * user and preparation of the document.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity
{
    public interface IUniformityGenerateOrderViewModel
    {
        void LoadUrl();

        Task LoadUser();

        Task PrepareDocument();
    }
}
