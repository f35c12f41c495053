/*
 * Shows a crew list whose tapped rows are deselected at once, so no row stays highlighted after a
 * tap.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CrewListContentView : ContentView
    {
        #region Constructors

        public CrewListContentView()
        {
            InitializeComponent();

            // Attached after InitializeComponent, which creates CrewList from the XAML.
            this.CrewList.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                {
                    return;
                }

                // Skips the deselect when the sender is not a ListView.
                if (!(sender is ListView lv)) return;
                //Deselect Item
                lv.SelectedItem = null;
            };
        }

        #endregion Constructors
    }
}
