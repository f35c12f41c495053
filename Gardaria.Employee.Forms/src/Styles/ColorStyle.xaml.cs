/*
 * Compiled XAML resource dictionary whose constructor loads the resources declared in its XAML
 * through InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorStyle : ResourceDictionary
    {
        public ColorStyle()
        {
            InitializeComponent();
        }
    }
}
