using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity.ContentViews
{
    public partial class GeneralContentView : ContentView
    {
        public GeneralContentView()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }

        #region Templates

        /// <summary>
        /// The first planning step: the simulator icon before its start time.
        /// </summary>
        private object CreateFirstElementTemplate() => new FirstStepTemplate { parentValues = new object[] { this }, root = this }.LoadDataTemplate();

        /// <summary>
        /// A planning step between the first and the last, hanging from the time line.
        /// </summary>
        private object CreateOtherOnesTemplate() => CreateActivityCell();

        /// <summary>
        /// The last planning step, whose duration is hidden when it is zero.
        /// </summary>
        private object CreateLastElementTemplate() => LoadDataTemplate();

        #endregion
    }
}
