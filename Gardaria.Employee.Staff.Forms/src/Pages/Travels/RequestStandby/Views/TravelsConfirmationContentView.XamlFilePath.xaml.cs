using Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.ViewModels;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views
{
    [XamlFilePath("Pages\\Travels\\RequestStandby\\Views\\TravelsConfirmationContentView.xaml")]
    public partial class TravelsConfirmationContentView : global::Xamarin.Forms.ContentView
    {
    }
}
