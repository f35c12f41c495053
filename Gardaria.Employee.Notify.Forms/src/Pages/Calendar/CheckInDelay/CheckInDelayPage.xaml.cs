/*
 * Code-behind for the check-in delay page; XamlCompilation compiles its XAML at build time, and
 * the constructor loads that layout.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms

;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar.CheckInDelay
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckInDelayPage : BaseNotifyPage
    {
        public CheckInDelayPage()
        {
            InitializeComponent();
        }
    }
}
