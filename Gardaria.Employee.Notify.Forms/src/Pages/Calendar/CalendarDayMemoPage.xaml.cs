/*
 * Code-behind for the calendar day memo page, which MvvmCross shows as a modal without wrapping it
 * in a navigation page.
 */
using MvvmCross.Forms.Presenters.Attributes;
using SignaturePad.Forms;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms

;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar
{
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class CalendarDayMemoPage : BaseNotifyPage
    {
        public CalendarDayMemoPage()
        {
            // Builds the page from its XAML; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
