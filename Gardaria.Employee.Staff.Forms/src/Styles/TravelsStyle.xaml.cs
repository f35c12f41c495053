/*
 * Backs a XAML-defined Xamarin.Forms resource dictionary, filling its entries on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Styles
{
    public partial class TravelsStyle : ResourceDictionary
    {
        public TravelsStyle()
        {
            // Loads the resources declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
