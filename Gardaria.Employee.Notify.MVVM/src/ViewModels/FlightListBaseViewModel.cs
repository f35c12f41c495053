/*
 * Base for flight list screens that holds the flight date and departure location as display
 * strings. Only subclasses can set them, and every set raises a change notification, even when the
 * value is unchanged.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    using Gardaria.Employee.MVVM.ViewModels.Base.New;

    public class FlightListBaseViewModel : BaseViewModel
    {
        private string _flightDate;
        private string _departureLocaltion;

        public string FlightDate
        {
            get => _flightDate;
            protected set
            {
                _flightDate = value;
                RaisePropertyChanged(nameof(FlightDate));
            }
        }

        public string DepartureLocation
        {
            get => _departureLocaltion;
            protected set
            {
                _departureLocaltion = value;
                RaisePropertyChanged(nameof(DepartureLocation));
            }
        }
    }
}
