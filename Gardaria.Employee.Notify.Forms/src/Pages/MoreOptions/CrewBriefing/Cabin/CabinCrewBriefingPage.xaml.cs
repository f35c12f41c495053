/*
 * Builds the cabin crew briefing page from its XAML, hands its two named views to the base page,
 * and sets a turn duration before running the base page logic.
 */
using Gardaria.Employee.Notify.Forms.Pages.MoreOptions.CrewBriefing.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions.CrewBriefing.Cabin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinCrewBriefingPage : BaseBriefingPage
    {
        public CabinCrewBriefingPage()
        {
            InitializeComponent();

            // PageOne and PageTwo are only assigned by InitializeComponent, so these assignments
            // must come after it.
            FirstPage = PageOne;
            SecondPage = PageTwo;

            TurnDuration = 250;

            // Runs last, once both pages and the turn duration are set.
            SetPageLogic();
        }
    }
}
