/*
 * Code-behind for a XAML resource dictionary whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightsStyle : ResourceDictionary
    {
        /// <summary>
        /// Loads the entries from the paired XAML; without this call the dictionary stays empty.
        /// </summary>
        public FlightsStyle () => InitializeComponent ();
    }
}
