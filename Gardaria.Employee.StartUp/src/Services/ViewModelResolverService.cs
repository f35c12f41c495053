/*
 * Picks the first view model to show, from either a user role or a crew flag, by resolving the
 * matching interface from the MvvmCross container.
 */
using MvvmCross;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.Notify.MVVM.IViewModels;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.StartUp.Services
{
    public class ViewModelResolverService : IViewModelResolverService
    {
        /// <summary>
        /// Notify goes to the Notify home and Staff to the Staff home. Any other role value falls
        /// back to the login view model.
        /// </summary>
        public IMvxViewModel GetHomeViewModel(UserRoleEnum role)
        {
            if (role == UserRoleEnum.Notify)
            {
                return GetNotifyHomeViewModel();
            }
            else if (role == UserRoleEnum.Staff)
            {
                return GetStaffHomeViewModel();
            }
            else
            {
                return Mvx.IoCProvider.Resolve<ILoginViewModel>();
            }
        }

        /// <summary>
        /// true maps to the Notify home and false to the Staff home, with no login fallback.
        /// </summary>
        public IMvxViewModel GetHomeViewModel(bool isCrew)
        {
            if (isCrew)
            {
                return GetNotifyHomeViewModel();
            }

            return GetStaffHomeViewModel();
        }

        public IMvxViewModel GetStaffHomeViewModel() => Mvx.IoCProvider.Resolve<Gardaria.Employee.Staff.MVVM.IViewModels.IHomeViewModel>();
        
        public IMvxViewModel GetNotifyHomeViewModel() => Mvx.IoCProvider.Resolve<Gardaria.Employee.Notify.MVVM.IViewModels.IHomeViewModel>();

        public IMvxViewModel GetNotifyTabsViewModel() => Mvx.IoCProvider.Resolve<ITabsViewModel>();
    }
}
