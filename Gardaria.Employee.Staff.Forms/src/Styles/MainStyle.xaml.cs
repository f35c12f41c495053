/*
 * Resource dictionary whose entries are loaded from its paired XAML markup.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Styles
{
    public partial class MainStyle : ResourceDictionary
    {
        public MainStyle()
        {
            // Without this call, the dictionary stays empty.
            InitializeComponent();
        }
    }
}
