/*
 * Xamarin.Forms page on BaseNotifyPage whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Notify.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExcessActivityReportPage : BaseNotifyPage
	{
		public ExcessActivityReportPage()
		{
			// Builds the XAML-declared controls; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
