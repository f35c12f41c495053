/*
 * Builds the second cabin crew briefing view from its XAML and, once the current UTC time reaches
 * a fixed cutoff, overwrites its labels with newer briefing wording.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions.CrewBriefing.Cabin
{
    public partial class CabinCrewBriefingTwoView : ContentView
    {
        public CabinCrewBriefingTwoView()
        {
            // This must run first, because the named labels set below are only created here and
            // are null before this call.
            InitializeComponent();
            // The check runs once, at construction, so a view built before the cutoff keeps its
            // XAML text until it is created again.
            if (System.DateTime.UtcNow >= new System.DateTime(2024, 3, 1))
            {
                LblDescription.Text = "Rev.04 - 1MAR24";
                Title1.Text = "THE BRIEFING MUST BE ADAPTED";
                Text1.Text = "TO THE CORRESPONDING TYPE OF OPERATION AND AIRCRAFT VARIANT.";
                Title2.Text = "WHEN CHANGING AIRCRAFT VARIANTS DURING A SERIES OF FLIGHT SECTORS";
                Text2.Text = "IT IS MANDATORY TO PERFORM A SAFETY BRIEFING APPLICABLE TO THE NEW AIRCRAFT VARIANT TO BE OPERATED.";
                Title3.Text = "NON-TECHNICAL SKILLS MUST BE ALWAYS CONSIDERED";

            }
        }
    }
}
