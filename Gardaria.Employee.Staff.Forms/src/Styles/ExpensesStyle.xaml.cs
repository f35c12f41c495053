/*
 * Resource dictionary whose entries come from its compiled XAML markup, loaded when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpensesStyle : ResourceDictionary
    {
        public ExpensesStyle()
        {
            // Loads the entries declared in the paired XAML; skipping it leaves the dictionary
            // empty.
            InitializeComponent();
        }
    }
}
