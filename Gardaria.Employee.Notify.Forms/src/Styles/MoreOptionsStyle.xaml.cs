/*
 * Code-behind for a XAML resource dictionary, filled from markup when constructed.
 */
namespace Gardaria.Employee.Notify.Forms.Styles
{
    public partial class MoreOptionsStyle : global::Xamarin.Forms.ResourceDictionary
    {
        public MoreOptionsStyle ()
        {
            // Loads the paired XAML markup into this dictionary.
            InitializeComponent ();
        }
    }
}
