/*
 * Code-behind for a XAML page compiled at build time; its constructor only loads the markup.
 */
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProceduresPage
    {
        public ProceduresPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
