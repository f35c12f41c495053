/*
 * Report line entry whose whole layout is defined in its build-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NumericTextView : ReportLineEntry
	{
		public NumericTextView ()
		{
			// Builds the child elements declared in the XAML.
			InitializeComponent();
		}
	}
}
