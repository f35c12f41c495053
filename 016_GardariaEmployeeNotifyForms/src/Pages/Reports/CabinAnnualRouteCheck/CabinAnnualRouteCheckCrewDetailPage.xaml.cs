using Lottie.Forms;
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Reports.CabinAnnualRouteCheck;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinAnnualRouteCheck
{
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class CabinAnnualRouteCheckCrewDetailPage : BaseNotifyPage
	{
		/// <summary>
		/// Presented modally with no navigation page wrapper; the back button runs the bound
		/// CancelCommand.
		/// </summary>
		public CabinAnnualRouteCheckCrewDetailPage ()
		{
			InitializeComponent ();
		}
    }
}
