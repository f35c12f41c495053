using Gardaria.Employee.MVVM.Presenters;
using Gardaria.Employee.Notify.MVVM.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Notify.Forms.ViewModels;
using Gardaria.Employee.Notify.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Flights
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightListCrewPage : BaseNotifyPage
    {
    }
}
