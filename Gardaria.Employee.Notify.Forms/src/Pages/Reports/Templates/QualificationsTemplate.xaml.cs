/*
 * Code-behind for a XAML template whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QualificationsTemplate
    {
        /// <summary>
        /// InitializeComponent builds the elements declared in the XAML.
        /// </summary>
        public QualificationsTemplate() => InitializeComponent();
	}
}
