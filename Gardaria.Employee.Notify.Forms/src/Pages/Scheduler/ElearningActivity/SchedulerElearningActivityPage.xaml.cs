/*
 * Code-behind for a XAML page that derives from BaseNotifyPage and adds no logic of its own;
 * XamlCompilation compiles its markup at build time.
 */
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.Forms.Converters.Elearning;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.ElearningActivity
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchedulerElearningActivityPage : BaseNotifyPage
    {
        public SchedulerElearningActivityPage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this call
            // returns.
            InitializeComponent();
        }
    }
}
