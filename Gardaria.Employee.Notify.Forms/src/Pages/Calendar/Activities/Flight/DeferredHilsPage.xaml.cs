/*
 * Code-behind for a page that MvvmCross presents modally, with no navigation page wrapped around
 * it.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Notify.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar.Activities.Flight {
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class DeferredHilsPage : BaseNotifyPage {
        public DeferredHilsPage() {
            // Builds the controls declared in this page's XAML.
            InitializeComponent();
        }
    }
}
