/*
 * Xamarin.Forms resource dictionary that loads its paired XAML resources when constructed.
 */
namespace Gardaria.Employee.Staff.Forms.Styles;

public partial class HolidaysStyle : global::Xamarin.Forms.ResourceDictionary {
    
    public HolidaysStyle() {
        this.InitializeComponent();
    }
}
