/*
 * Holds a section title for this view and copies it into SectionContainer's TitleText each time it
 * is set.
 */
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DelaySectionView : ContentView
    {
        private string _titleSection;

        public string TitleSection
        {
            get
            {
                return _titleSection;
            }
            set
            {
                _titleSection = value;
                // The getter reads only the backing field, so changes made directly to
                // SectionContainer.TitleText do not show up in TitleSection.
                SectionContainer.TitleText = value;
            }
        }

        public DelaySectionView()
        {
            InitializeComponent();
        }
    }
}
