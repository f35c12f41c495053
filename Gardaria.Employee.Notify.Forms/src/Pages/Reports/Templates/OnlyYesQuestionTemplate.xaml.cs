/*
 * Code-behind that only constructs a ContentView from its compiled XAML markup, adding no state or
 * behavior of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Gardaria.Employee.Forms.Controls.Layouts;
using Gardaria.Employee.Notify.Forms.Styles;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnlyYesQuestionTemplate : ContentView
    {
        public OnlyYesQuestionTemplate()
        {
            // Generated from the XAML; it creates and wires the declared children.
            InitializeComponent();
        }
    }
}
