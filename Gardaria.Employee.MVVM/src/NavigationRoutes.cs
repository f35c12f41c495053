using Gardaria.Employee.MVVM.ViewModels.News;
using MvvmCross.ViewModels;

// The news module of gardariapeople://{role}/{module}.
[assembly: MvxNavigation(typeof(NewsListViewModel), @"^gardariapeople://(?:crew|staff)/news/?$")]
