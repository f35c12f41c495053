/*
 * Code-behind for a XAML resource dictionary; the constructor loads its XAML-defined resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Styles
{
    public partial class NewsStyle : ResourceDictionary
    {
        public NewsStyle()
        {
            InitializeComponent();
        }
    }
}
