/*
 * Holds the uniform shop's main screen state: the current user's cart, its badge count, and the
 * IsTCP and IsPilot flags. The cart is reloaded each time the view appears and whenever a
 * "LoadShoppingCartContainer" message arrives. Both paths call TryLoadShoppingCartContainer, which
 * replaces the cart and raises changes for every derived property. The cart command passes the
 * current cart to the shopping cart screen.
 */
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.BL.IManagement;
using MvvmCross.Commands;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;
using Gardaria.Employee.Staff.BL.IManagement;
using System.Threading.Tasks;
using MvvmCross;
using System.Collections.Generic;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.MVVM.Models.RemoteConfig;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity
{
    public class UniformityMainViewModel : BaseStaffViewModel, IUniformityMainViewModel
    {
        #region Properties
        protected readonly IManagementToken _managementToken;
        protected readonly IManagementUniformity _managementUniformity;
        protected readonly IUniformityConverter _uniformityConverter;
        protected readonly IMessagingCenterService _messagingCenterService;
        private ShoppingCartContainer _shoppingCartContainer;
        public ShoppingCartContainer ShoppingCartContainer
        {
            get => _shoppingCartContainer;
            set => SetProperty(ref _shoppingCartContainer, value);
        }
        /// <summary>
        /// Counts the products in the cart, or 0 when there is no cart; BadgeIsVisible follows this
        /// count.
        /// </summary>
        public int ShoppingCartBadge => ShoppingCartContainer?.Products.Count ?? 0;
        public bool BadgeIsVisible => ShoppingCartBadge > 0;
        public bool CanGoToShoppingCart
        {
            get
            {
                // True whenever available points are not zero; a missing cart or uniformity
                // container makes the left side null, and null != 0 is also true.
                return ShoppingCartContainer?.UniformityContainer?.AvailablesPoints != 0;
            }
        }
        public bool IsTCP => ShoppingCartContainer?.UniformityContainer?.IsTCP ?? false;
        public bool IsPilot => ShoppingCartContainer?.UniformityContainer?.IsPilot ?? false;

        /// <summary>
        /// A new command is built on each read, and its canExecute checks CanGoToShoppingCart.
        /// </summary>
        public IMvxAsyncCommand CmdGoToShoppingCart => new MvxAsyncCommand(
            execute: async () => await GoToShoppingCart(),
            canExecute: () => CanGoToShoppingCart);

        #endregion 

        #region Constructor
        public UniformityMainViewModel() : base()
        {
            _managementToken = Mvx.IoCProvider.Resolve<IManagementToken>();
            _managementUniformity = Mvx.IoCProvider.Resolve<IManagementUniformity>();
            _uniformityConverter = Mvx.IoCProvider.Resolve<IUniformityConverter>();
            _messagingCenterService = Mvx.IoCProvider.Resolve<IMessagingCenterService>();

            // Starts with an empty cart so the bound properties read 0 and false before the first
            // load.
            ShoppingCartContainer = new ShoppingCartContainer
            {
                Products = new List<ProductInBasket>(),
                UniformityContainer = new UniformityContainer()
            };

            // Loads triggered by this message are moved to the main thread, since the load sets
            // bound properties.
            _messagingCenterService.Subscribe<string>(this, "LoadShoppingCartContainer", (sender) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                    await TryLoadShoppingCartContainer()
                );
            });
        }
        #endregion

        #region Methods
        public override void ViewAppearing()
        {
            // The load runs on a background task and is not awaited, so the view appears before
            // the cart arrives.
            Task.Run(async () => await TryLoadShoppingCartContainer());

            base.ViewAppearing();
        }

        /// <shortdesc>
        /// Try load shopping container.
        /// </shortdesc>
        /// <returns></returns>
        protected async Task TryLoadShoppingCartContainer()
        {
            await TryRun(async () =>
            {
                // Passes the current cart's Id, which is null when there is no cart.
                var orders = await _managementUniformity.GetShoppingCartContainerByUserId(User.StaffData.UserId, ShoppingCartContainer?.Id);

                // With none stored yet (the first appearance, before the orders screen's own load
                // has saved the cart), the cart shown is kept rather than dropped.
                ShoppingCartContainer = orders ?? ShoppingCartContainer;

                // The badge, visibility, role and navigation properties are computed from the cart
                // and raise nothing themselves, so they are announced here after each load.
                RaisePropertiesChanged(
                    nameof(ShoppingCartBadge),
                    nameof(BadgeIsVisible),
                    nameof(IsPilot),
                    nameof(IsTCP),
                    nameof(CanGoToShoppingCart)
                    );
            }, hasBusy: false);
        }
        /// <summary>
        /// Go to Uniformity Shopping Cart
        /// </summary>
        /// <returns></returns>
        private async Task GoToShoppingCart()
        {
            await _navigationService.Navigate<UniformityShoppingCartViewModel, ShoppingCartContainer>(ShoppingCartContainer);
        }
        #endregion 
    }
}
