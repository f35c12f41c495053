/*
 * Code-behind for a XAML resource dictionary whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PendingReportsStyle : ResourceDictionary
    {
        public PendingReportsStyle()
        {
            // Loads the XAML-declared resources into this dictionary; without it, the dictionary
            // stays empty.
            InitializeComponent();
        }
    }
}
