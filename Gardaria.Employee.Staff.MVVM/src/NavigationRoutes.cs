using Gardaria.Employee.Staff.MVVM;
using Gardaria.Employee.Staff.MVVM.ViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.ViewModels.Forms.BankGuarantee;
using Gardaria.Employee.Staff.MVVM.ViewModels.Holidays;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Orders;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Products;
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

// One item of a module: the link gardariapeople://{role}/{module}/details/ followed by its query data
// ?id={id}&number={number} (&pnr= for a booking, &isPilot= for a uniform order). A team member's item
// to approve is under {module}/tasks/details/, a uniform product under uniformity/products/details/.
[assembly: MvxNavigation(typeof(HolidaysDetailViewModel), @"^gardariapeople://(?:crew|staff)/holidays/details/?\?id=(?<id>[^&]+)&number=(?<number>[^&]*)$")]
[assembly: MvxNavigation(typeof(HolidaysDetailTaskViewModel), @"^gardariapeople://(?:crew|staff)/holidays/tasks/details/?\?id=(?<id>[^&]+)&number=(?<number>[^&]*)$")]
[assembly: MvxNavigation(typeof(ExpenseDetailViewModel), @"^gardariapeople://(?:crew|staff)/expenses/details/?\?id=(?<id>[^&]+)&number=(?<number>[^&]*)$")]
[assembly: MvxNavigation(typeof(ExpensesMyTasksLineViewModel), @"^gardariapeople://(?:crew|staff)/expenses/tasks/details/?\?id=(?<id>[^&]+)&number=(?<number>[^&]*)$")]
[assembly: MvxNavigation(typeof(BookingDetailViewModel), @"^gardariapeople://(?:crew|staff)/travels/details/?\?id=(?<id>[^&]+)&pnr=(?<pnr>[^&]*)$")]
[assembly: MvxNavigation(typeof(UniformityOrdersDetailViewModel), @"^gardariapeople://(?:crew|staff)/uniformity/details/?\?id=(?<id>[^&]+)&number=(?<number>[^&]*)&isPilot=(?<isPilot>[^&]*)$")]
[assembly: MvxNavigation(typeof(UniformityProductsDetailViewModel), @"^gardariapeople://(?:crew|staff)/uniformity/products/details/?\?id=(?<id>[^&]+)$")]
