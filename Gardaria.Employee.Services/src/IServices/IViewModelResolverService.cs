/*
 * Declares lookups that return MvvmCross view models: a home view model chosen by user role or by
 * a crew flag, plus the staff home and notify tabs view models.
 */
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Services.IServices
{
    public interface IViewModelResolverService
    {
        IMvxViewModel GetHomeViewModel(UserRoleEnum role);
        IMvxViewModel GetHomeViewModel(bool isCrew);
        IMvxViewModel GetStaffHomeViewModel();
        IMvxViewModel GetNotifyTabsViewModel();
    }
}
