/*
 * Code-behind for a Xamarin.Forms view whose layout is compiled from XAML and loaded on
 * construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachmentAddButtonTemplate : ContentView
    {
        public AttachmentAddButtonTemplate()
        {
            // Builds the XAML-declared child elements; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
