/*
 * A Xamarin.Forms content view whose constructor only builds its declared layout through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses.Templates
{
    public partial class ExpenseItemDefaultViewTemplate : ContentView
    {
        public ExpenseItemDefaultViewTemplate() => InitializeComponent();
    }
}
