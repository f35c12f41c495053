/*
 * Builds a two-page briefing view by handing its two XAML pages and a turn duration to the base
 * page, then starting the base page logic.
 */
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Notify.Forms.Pages.MoreOptions.CrewBriefing.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions.CrewBriefing.Flight
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightCrewBriefingPage : BaseBriefingPage
    {
        public FlightCrewBriefingPage()
        {
            InitializeComponent();
            // PageOne and PageTwo are created by InitializeComponent, so these assignments must
            // follow it and must come before SetPageLogic.
            FirstPage = PageOne;
            SecondPage = PageTwo;
            TurnDuration = 250;
            SetPageLogic();
        }
    }
}
