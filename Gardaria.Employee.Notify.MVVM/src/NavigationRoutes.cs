using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.MVVM.ViewModels.FlightReport;
using MvvmCross.ViewModels;

// The crew home (gardariapeople://{role}/{module} with the crew role), the flight report that a
// flight report's notification names by its id, and the flight screen of the duty that a REA
// notification names (rebuilt from the last REA silent push).
[assembly: MvxNavigation(typeof(HomeViewModel), @"^gardariapeople://crew/home/?$")]
[assembly: MvxNavigation(typeof(FlightReportDetailViewModel), @"^gardariapeople://notify/flightreport/details/\?id=(?<id>[^&]+)$")]
[assembly: MvxNavigation(typeof(FlightActivityViewModel), @"^gardariapeople://notify/rea/details/\?id=(?<id>[^&]+)$")]
