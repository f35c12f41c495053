using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Layouts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacilitySectionView : ContentView
    {
        #region Properties

        string _titleSection;

        public string TitleSection
        {
            get => _titleSection;
            set
            {
                _titleSection = value;
                // Each set copies the title into the container's heading; the getter returns the
                // stored field, not the heading.
                SectionContainer.TitleText = value;
            }
        }

        #endregion

        public FacilitySectionView()
        {
            // Creates SectionContainer, which the TitleSection setter writes to.
            InitializeComponent();
        }
    }

}
