// Stand-in for MvvmCross.Forms: the platform presenter of a Forms-only host.
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace MvvmCross.Forms.Presenters
{
    /// <summary>
    /// Everything is a Forms page here, so every request goes to the page presenter.
    /// </summary>
    public class MvxFormsViewPresenter : IMvxFormsViewPresenter
    {
        public MvxFormsViewPresenter(Application formsApplication)
        {
            FormsApplication = formsApplication;
        }

        public Application FormsApplication { get; }

        public IMvxFormsPagePresenter FormsPagePresenter { get; set; }

        public Task<bool> Show(MvxViewModelRequest request)
        {
            return FormsPagePresenter.Show(request);
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            return FormsPagePresenter.Close(viewModel);
        }
    }
}
