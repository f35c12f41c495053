// Stand-in for MvvmCross.Forms: the Forms presenter contracts.
using MvvmCross.Presenters;
using Xamarin.Forms;

namespace MvvmCross.Forms.Presenters
{
    /// <summary>
    /// Shows view models as Forms pages.
    /// </summary>
    public interface IMvxFormsPagePresenter : IMvxViewPresenter
    {
    }

    /// <summary>
    /// The platform's presenter: it owns the Forms application and hands page work to its
    /// <see cref="FormsPagePresenter"/>.
    /// </summary>
    public interface IMvxFormsViewPresenter : IMvxViewPresenter
    {
        Application FormsApplication { get; }

        IMvxFormsPagePresenter FormsPagePresenter { get; set; }
    }
}
