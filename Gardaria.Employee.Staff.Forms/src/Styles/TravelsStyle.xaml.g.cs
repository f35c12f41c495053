using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Styles {
    [XamlFilePath("Styles\\TravelsStyle.xaml")]
    public class TravelsStyle : ResourceDictionary {
        public TravelsStyle() {
            __InitComponentRuntime();
        }

        private void __InitComponentRuntime() {
            // Parses the XAML tied to this type into this dictionary on every construction.
            this.LoadFromXaml(typeof(TravelsStyle));
        }
    }
}
