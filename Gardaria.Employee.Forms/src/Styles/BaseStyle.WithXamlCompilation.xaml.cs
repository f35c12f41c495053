/*
 * Declares a resource dictionary whose XAML is compiled at build time and loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseStyle : ResourceDictionary
    {
        public BaseStyle()
        {
            // Loads the markup's resources into this dictionary; without this call it stays empty.
            InitializeComponent();
        }
    }
}
