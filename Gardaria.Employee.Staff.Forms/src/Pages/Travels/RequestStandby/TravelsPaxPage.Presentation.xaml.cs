using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
	[MvxContentPagePresentation(WrapInNavigationPage = false)]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TravelsPaxPage : BaseStaffPage
	{
	}
}
