/*
 * Code-behind for a XAML page based on BaseNotifyPage, with its markup compiled at build time.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ErrorReportPage : BaseNotifyPage
	{
		public ErrorReportPage()
		{
			// Builds the page's XAML content, so named elements exist only after this call.
			InitializeComponent();
		}
	}
}
