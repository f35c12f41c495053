/*
 * Shows the confirmation of a placed uniform order and leads either back to the orders list or on
 * to the PDF document screen. Prepare copies the order request and cart from the container, builds
 * the line list and raises the derived texts. It then runs the base Prepare, so the document steps
 * get the same container. Display flags read the order request: address and pickup presence,
 * comments, the Barcelona base, and whether the base allows a download. Both exits can send a cart
 * reset message; going home sends it only when no reset was sent yet.
 */
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;
using System.Collections.Generic;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Orders;
using MvvmCross.Commands;
using System.Threading.Tasks;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using System.Linq;
using Gardaria.Employee.Services.Extensions;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity
{
    public class UniformityOrderComfirmationViewModel : UniformityGenerateOrderViewModel, IUniformityOrderComfirmationViewModel, IMvxViewModel<ConfirmationContainer>
    {
        #region Properties
        private const string _baseBCN = "BARCELONA";

        private readonly IMessagingCenterService _messaging;
        /// <summary>
        /// Compared with the order's base case-insensitively by lowering both sides, so a base of
        /// "MADRID" matches "Madrid".
        /// </summary>
        private readonly List<string> _pilotsBasesWithCIAddress = new List<string>()
        {
            "Barcelona",
            "Madrid",
            "Las palmas de gran canaria",
            "Mallorca",
        };

        private ConfirmationContainer _confirmationContainer;
        /// <summary>
        /// Set once a cart reset message has been sent, so going home afterwards does not send
        /// another.
        /// </summary>
        private bool _removed;
        private OrderRequest _order;
        public OrderRequest Order
        {
            get => _order;
            set => SetProperty(ref _order, value);
        }
        private ShoppingCartContainer _shoppingCartContainer;
        public ShoppingCartContainer ShoppingCartContainer
        {
            get => _shoppingCartContainer;
            set => SetProperty(ref _shoppingCartContainer, value);
        }
        private MvxObservableCollection<RatePaxPrice> _ratePaxPrice;
        public MvxObservableCollection<RatePaxPrice> RatePaxPrices
        {
            get => _ratePaxPrice;
            set => SetProperty(ref _ratePaxPrice, value);
        }

        private string _innerHtml;
        public override string InnerHtml
        {
            get
            {
                return _innerHtml;
            }
            set => SetProperty(ref _innerHtml, value);
        }
        public string TitleConfirmationPage => $"{AppResources.Uniformity_Orders_Ref_Number}{ _confirmationContainer?.OrderResultResponse?.OrderNumber}" ?? string.Empty;
        public string Total => $"{_shoppingCartContainer?.UniformityContainer?.Points} ptos." ?? string.Empty;
        public string EndPoints => $"{_shoppingCartContainer?.UniformityContainer?.EndRequestPoints} ptos." ?? string.Empty;
        /// <summary>
        /// Reads the container directly, so it needs Prepare to have run; HaveAddress needs all
        /// four address parts to be non-empty.
        /// </summary>
        public bool HaveComments => !string.IsNullOrEmpty(_confirmationContainer.OrderRequest.Comments);
        public bool HaveAddress =>
            !string.IsNullOrEmpty(_confirmationContainer.OrderRequest?.AddressStreet) &&
            !string.IsNullOrEmpty(_confirmationContainer.OrderRequest?.AddressNumber) &&
            !string.IsNullOrEmpty(_confirmationContainer.OrderRequest?.AddressPopulation) &&
            !string.IsNullOrEmpty(_confirmationContainer.OrderRequest?.AddressZipCode);
        public string Address => $"{Order.AddressStreet} {Order.AddressNumber}, {Order.AddressZipCode}, {Order.AddressPopulation}" ?? string.Empty;
        public bool HaveBasePickUpAddress => !string.IsNullOrEmpty(_confirmationContainer.OrderRequest?.BasePickupAddress);
        public bool IsPilot => ShoppingCartContainer?.UniformityContainer?.IsPilot ?? false;
        /// <summary>
        /// True only for pilots whose base is in the list and whose order is not vest-and-badge
        /// only.
        /// </summary>
        public bool IsDownloadable => (IsPilot && _pilotsBasesWithCIAddress.Any(b => b.ToLowerInvariant() == _confirmationContainer.OrderRequest.Base.ToLowerInvariant()) && !_confirmationContainer.OnlyVestAndBadgeOrder);
        /// <summary>
        /// Lowers both sides, so "Barcelona" or "barcelona" counts as the Barcelona base.
        /// </summary>
        public bool IsBaseBCN => _confirmationContainer.OrderRequest.Base.ToLowerInvariant() == _baseBCN.ToLowerInvariant();
        public IMvxAsyncCommand CmdGoToUniformityHome => new MvxAsyncCommand(
                                                            execute: async () => await DoGoToUniformityHome(),
                                                            canExecute: () => !IsBusy);

        public IMvxAsyncCommand CmdGeneratePDFOrder => new MvxAsyncCommand(
                                                            execute: async () => await DoGeneratePDFOrder(),
                                                            canExecute: () => !IsBusy);
        #endregion 

        #region Constructor
        /// <summary>
        /// The messaging service comes in through the constructor, while the base constructor
        /// resolves its own services from the container.
        /// </summary>
        public UniformityOrderComfirmationViewModel(IMessagingCenterService messaging) : base()
        {
            _messaging = messaging;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Prepare the confirmation view.
        /// </summary>
        public new void Prepare(ConfirmationContainer container)
        {
            // This method hides the base Prepare. Because this class lists
            // IMvxViewModel<ConfirmationContainer> again, calls through that interface reach this
            // method, which hands the container to the base at the end.
            _confirmationContainer = container;

            Order = container.OrderRequest;
            ShoppingCartContainer = container.ShoppingCartContainer;
            // Pilots start in the saving state, which the base document steps clear when the PDF
            // work ends or is skipped.
            IsSavingPdfBusy = ShoppingCartContainer.UniformityContainer.IsPilot;

            // Sized to the product count, since each product yields exactly one row.
            List<RatePaxPrice> ratePaxPrice = new List<RatePaxPrice>(ShoppingCartContainer.Products.Count);

            foreach (var item in ShoppingCartContainer.Products)
            {
                // Each product becomes one row with its name in upper case and its quantity as
                // text.
                var itemRate = new RatePaxPrice(item.Name.ToUpper(), item.Quantity.ToString(), item.Points);
                ratePaxPrice.Add(itemRate);
            }

            RatePaxPrices = new MvxObservableCollection<RatePaxPrice>(ratePaxPrice);

            // These properties are computed from the fields just set and raise nothing themselves,
            // so they are announced here.
            RaisePropertiesChanged(nameof(TitleConfirmationPage), nameof(Total), nameof(IsBaseBCN), nameof(EndPoints), nameof(HaveComments), nameof(IsPilot));

            // Runs last, so the base stores the same container and sets the page title to the
            // order number.
            base.Prepare(container);
        }

        /// <summary>
        /// Go to Uniformity Main Page
        /// </summary>
        /// <returns></returns>
        private async Task DoGoToUniformityHome()
        {
            // Orders are always refreshed; the cart reset goes out only if no reset was sent yet.
            _messaging.Send("RefreshOrders", "RefreshOrders");

            if (!_removed)
            {
                _messaging.Send("ResetShoppingCartContainer", "ResetShoppingCartContainer");
                _removed = true;
            }

            // Returns to the existing orders screen in the stack rather than opening a new one.
            await _navigationService.PopToViewModel<UniformityOrdersViewModel>();
        }
        private async Task DoGeneratePDFOrder()
        {
            // The cart is reset before the document screen opens, and _removed keeps a later trip
            // home from resetting it again.
            _messaging.Send("ResetShoppingCartContainer", "ResetShoppingCartContainer");

            _removed = true;

            await _navigationService.Navigate<UniformityGenerateOrderViewModel, ConfirmationContainer>(_confirmationContainer);
        }
        #endregion 
    }
}
