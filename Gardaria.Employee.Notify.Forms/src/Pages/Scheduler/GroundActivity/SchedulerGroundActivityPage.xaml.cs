/*
 * Clears the crew list's selection after each tapped item, so no row stays highlighted after a
 * tap.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.GroundActivity
{
    public partial class SchedulerGroundActivityPage : BaseNotifyPage
    {
        public SchedulerGroundActivityPage()
        {
            InitializeComponent();

            // CrewList is assigned by InitializeComponent from the XAML, so the handler is
            // attached only after it.
            CrewList.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                    return;

                if (sender is ListView listView)
                    listView.SelectedItem = null;
            };
        }
    }
}
