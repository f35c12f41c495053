using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Styles
{
    [XamlFilePath("Styles\\LoginStyle.xaml")]
    public partial class LoginStyle : ResourceDictionary
    {
        public LoginStyle()
        {
            // Loads the XAML, which merges in BaseStyle's resources.
            InitializeComponent();
        }
    }
}
