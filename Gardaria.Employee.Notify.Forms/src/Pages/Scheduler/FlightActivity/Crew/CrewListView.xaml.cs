/*
 * Shows the crew list and clears the selection after each tap, so a tapped row does not stay
 * selected.
 */
using Gardaria.Employee.Notify.Entities;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.FlightActivity.Crew
{
    public partial class CrewListView : ContentView
    {
        public CrewListView()
        {
            InitializeComponent();

            // Subscribed after InitializeComponent, which sets up CrewList from the XAML.
            CrewList.ItemTapped += (sender, e) =>
            {
                if (e.Item == null) return;
                if (sender is ListView list) list.SelectedItem = null; //Procehemos a deseleccionar el Item
            };
        }
    }
}
