/*
 * Code-behind for a page shown modally by MvvmCross, with no wrapping navigation page.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Notify.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar.Activities.Flight {
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class FlightActivityCrewsPage : BaseNotifyPage {
        public FlightActivityCrewsPage() {
            // Loads the layout declared in this page's XAML; the class adds no other logic of its
            // own.
            InitializeComponent();
        }
    }
}
