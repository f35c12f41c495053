/*
 * Code-behind for a page presented modally without a navigation page around it; its constructor
 * only loads the paired XAML layout.
 */
using Lottie.Forms;
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Notify.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinAnnualRouteCheck
{
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class CabinAnnualRouteCheckCrewDetailPage : BaseNotifyPage
	{
		public CabinAnnualRouteCheckCrewDetailPage ()
		{
			// Builds the controls declared in the XAML file; without this call the page shows
			// nothing.
			InitializeComponent ();
		}
    }
}
