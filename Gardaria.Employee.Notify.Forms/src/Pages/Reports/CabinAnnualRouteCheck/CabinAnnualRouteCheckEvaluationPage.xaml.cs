/*
 * Code-behind for a page whose XAML is compiled at build time; its constructor only loads that
 * layout.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinAnnualRouteCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinAnnualRouteCheckEvaluationPage : BaseNotifyPage
	{
		public CabinAnnualRouteCheckEvaluationPage ()
		{
			InitializeComponent ();
		}
    }
}
