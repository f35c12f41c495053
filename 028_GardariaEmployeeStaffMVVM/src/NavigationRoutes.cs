using Gardaria.Employee.Staff.MVVM;
using Gardaria.Employee.Staff.MVVM.ViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.ViewModels.Forms.BankGuarantee;
using Gardaria.Employee.Staff.MVVM.ViewModels.Holidays;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Orders;
using MvvmCross.ViewModels;

// The links gardariapeople://{role}/{module} that app links and notifications open: a role of
// UserRoleConstants (Crew, Staff) and a staff module of the remote modules configuration, or the
// staff home.
[assembly: MvxNavigation(typeof(HomeViewModel), @"^gardariapeople://staff/home/?$")]
[assembly: MvxNavigation(typeof(MainTravelsViewModel), @"^gardariapeople://(?:crew|staff)/travels/?$")]
[assembly: MvxNavigation(typeof(ExpensesListViewModel), @"^gardariapeople://(?:crew|staff)/expenses/?$")]
[assembly: MvxNavigation(typeof(HolidaysListViewModel), @"^gardariapeople://(?:crew|staff)/holidays/?$")]
[assembly: MvxNavigation(typeof(UniformityOrdersViewModel), @"^gardariapeople://(?:crew|staff)/uniformity/?$")]
[assembly: MvxNavigation(typeof(BankGuaranteeFormViewModel), @"^gardariapeople://(?:crew|staff)/forms/?$")]
