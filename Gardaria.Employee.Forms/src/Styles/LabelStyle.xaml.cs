/*
 * Code-behind for a resource dictionary whose entries come from XAML.
 */
namespace Gardaria.Employee.Forms.Styles
{
    using Xamarin.Forms;

    public partial class LabelStyle : ResourceDictionary
    {
        public LabelStyle()
        {
            // Loads the paired XAML entries into this dictionary.
            InitializeComponent();
        }
    }
}
