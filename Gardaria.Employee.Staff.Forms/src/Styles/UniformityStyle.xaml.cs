/*
 * Xamarin.Forms resource dictionary whose entries come from its paired XAML.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Styles {

    public partial class UniformityStyle : ResourceDictionary {
        
        public UniformityStyle() {
            // Without this call the dictionary holds none of the XAML-defined resources.
            this.InitializeComponent();
        }
    }
}
