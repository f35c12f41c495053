using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Styles
{
    [XamlFilePath("Styles\\TravelsStyle.xaml")]
    public partial class TravelsStyle : ResourceDictionary
    {
        public TravelsStyle()
        {
            // Without this call the XAML styles never load and the dictionary stays empty.
            InitializeComponent();
        }
    }
}
