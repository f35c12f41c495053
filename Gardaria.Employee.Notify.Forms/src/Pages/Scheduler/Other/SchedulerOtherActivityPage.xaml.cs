/*
 * Code-behind for a XAML page derived from BaseNotifyPage; it only builds its compiled layout.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchedulerOtherActivityPage : BaseNotifyPage
    {
        public SchedulerOtherActivityPage()
        {
            // Named XAML elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
