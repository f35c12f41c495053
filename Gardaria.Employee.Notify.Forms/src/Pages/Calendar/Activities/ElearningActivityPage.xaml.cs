/*
 * Code-behind for an e-learning activity page; the XamlCompilation attribute compiles its XAML
 * layout at build time.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar.Activities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ElearningActivityPage : BaseNotifyPage
    {
        public ElearningActivityPage()
        {
            // Builds the controls declared in the matching XAML, so it must run before they are
            // used.
            InitializeComponent();
        }
    }
}
