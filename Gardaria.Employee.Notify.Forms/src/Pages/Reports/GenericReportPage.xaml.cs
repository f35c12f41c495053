/*
 * Code-behind for a XAML-defined page derived from BaseNotifyPage, adding only the loading of its
 * markup.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    public partial class GenericReportPage : BaseNotifyPage
    {
        public GenericReportPage()
        {
            // Builds the controls declared in XAML; named elements are null until this runs.
            this.InitializeComponent();
        }
    }
}
