using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.FlightReport;
using MvvmCross.ViewModels;

// The crew home (gardariapeople://{role}/{module} with the crew role), and the flight report that
// a flight report's notification names by its id.
[assembly: MvxNavigation(typeof(HomeViewModel), @"^gardariapeople://crew/home/?$")]
[assembly: MvxNavigation(typeof(FlightReportDetailViewModel), @"^gardariapeople://notify/flightreport/details/\?id=(?<id>[^&]+)$")]
