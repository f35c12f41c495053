/*
 * Declares a Xamarin.Forms page that MvvmCross presents modally without wrapping it in a
 * navigation page, so no navigation bar is added; its code only loads the XAML layout.
 */
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    /// <summary>
    /// Página de lista de informes pendientes de envío (Xamarin.Forms).
    /// </summary>
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class PendingReportsPage : BaseNotifyPage
    {
        public PendingReportsPage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
