/*
 * Resource dictionary whose entries come from its paired XAML, loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Styles
{
    public partial class BaseStyle : ResourceDictionary
    {
        public BaseStyle()
        {
            InitializeComponent();
        }
    }
}
