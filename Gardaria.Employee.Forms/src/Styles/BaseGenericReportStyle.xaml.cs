/*
 * Compiled XAML resource dictionary; its constructor calls InitializeComponent to load the
 * resources declared in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseGenericReportStyle : ResourceDictionary
    {
        public BaseGenericReportStyle()
        {
            InitializeComponent();
        }
    }
}
