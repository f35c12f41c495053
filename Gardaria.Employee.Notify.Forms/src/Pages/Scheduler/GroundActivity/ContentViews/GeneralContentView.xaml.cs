using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.GroundActivity.ContentViews
{
    public partial class GeneralContentView : ContentView
    {
        public GeneralContentView()
        {
            // Builds the layout from the paired XAML; without it the view stays empty.
            InitializeComponent();
        }

        #region Templates

        // The planning steps of a ground activity all show the same row (LoadDataTemplate): its
        // start time on the time line, its title and its duration. The position selector still
        // asks for a first, a middle and a last template.

        /// <summary>
        /// The first planning step.
        /// </summary>
        private sealed class FirstStepTemplate
        {
            internal object[] parentValues;
            internal GeneralContentView root;

            internal object LoadDataTemplate() => root.LoadDataTemplate();
        }

        /// <summary>
        /// A planning step between the first and the last.
        /// </summary>
        private sealed class OtherStepsTemplate
        {
            internal object[] parentValues;
            internal GeneralContentView root;

            internal object LoadDataTemplate() => root.LoadDataTemplate();
        }

        /// <summary>
        /// The last planning step.
        /// </summary>
        private sealed class LastStepTemplate
        {
            internal object[] parentValues;
            internal GeneralContentView root;

            internal object LoadDataTemplate() => root.LoadDataTemplate();
        }

        #endregion
    }
}
