/*
 * Shows the details of a single uniform order and lets the user confirm delivery, cancel it, edit
 * it or get its pickup PDF. The order id, reference number and pilot flag arrive through Prepare
 * (a navigation container) or through Init (string parameters). InitializeAsync then starts
 * TryLoadOrderById, which fetches the order, builds the product rows, sets the comment and address
 * flags and raises change notifications for the computed properties. Most display properties are
 * computed from Order.Status and IsPilot, so the view only sees them after that explicit raise.
 * The confirmation and cancellation paths send a "RefreshOrders" message and close this screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using AppResources = Gardaria.Employee.Staff.Resources.AppResources;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Orders
{
    public class UniformityOrdersDetailViewModel : BaseStaffViewModel,
                                                       IUniformityOrdersDetailViewModel, IMvxViewModel<OrderDetailsContainer>
    {
        #region Instance variables

        /// <summary>
        /// Compared case-insensitively with the order's CollectionBase in IsBaseBCN.
        /// </summary>
        private const string _BaseBCN = "BARCELONA";

        /// <summary>
        /// Collection bases for which IsDownloadable stays false for pilots, even when the order is
        /// InProgress. Matching is case-insensitive.
        /// </summary>
        private readonly List<string> _pilotsBasesDontShowPdf = new List<string> { "PARIS - ORLY", "PARIS - CHARLES DE GAULLE", "ROME - FIUMICINO", "FLORENCIA" };
        protected readonly IManagementUniformity _managementUniformity;
        protected readonly IUniformityConverter _uniformityConverter;
        protected readonly IPlatformService _platformService;
        protected readonly Gardaria.Employee.Services.IServices.IMessagingCenterService _messaging;

        /// <summary>
        /// Set by Prepare. DoEditOrder and DoExportePilotPdf read its ShoppingCartContainer. When
        /// the screen is started through Init instead, this stays the instance created here.
        /// </summary>
        private OrderDetailsContainer _inputParameter = new OrderDetailsContainer();
        /// <summary>
        /// Parsed with Guid.Parse in TryLoadOrderById, so an empty or malformed id throws there,
        /// inside TryRun.
        /// </summary>
        private string _id = string.Empty;
        private string _number = string.Empty;
        /// <summary>
        /// Starts as an empty response so that bindings and the null-conditional getters have an
        /// object before the load finishes.
        /// </summary>
        private OrderResponse _orderResponse = new OrderResponse();
        private MvxObservableCollection<RatePaxPrice> _ratePaxPrice = new MvxObservableCollection<RatePaxPrice>();
        private bool _isPilot;

        #endregion

        #region Property bindings
        public OrderResponse Order
        {
            get => _orderResponse;
            set => SetProperty(ref _orderResponse, value);
        }

        public MvxObservableCollection<RatePaxPrice> RatePaxPrices
        {
            get => _ratePaxPrice;
            set => SetProperty(ref _ratePaxPrice, value);
        }

        public bool IsPilot
        {
            get => _isPilot;
            set => SetProperty(ref _isPilot, value);
        }

        private bool _haveComments;

        public bool HaveComments
        {
            get => _haveComments;
            set => SetProperty(ref _haveComments, value);
        }

        private bool _haveAddress;

        public bool HaveAddress
        {
            get => _haveAddress;
            set => SetProperty(ref _haveAddress, value);
        }

        private bool _havePickUpBaseAddress;

        public bool HavePickUpBaseAddress
        {
            get => _havePickUpBaseAddress;
            set => SetProperty(ref _havePickUpBaseAddress, value);
        }

        /// <summary>
        /// This and the other expression-bodied getters raise no change notification of their own.
        /// TryLoadOrderById raises them by name after Order is assigned, so a new computed property
        /// must be added to those lists.
        /// </summary>
        public bool IsDeliveryConfirmationVisible => Order?.Status == (int)OrderStatus.InProgress || Order?.Status == (int)OrderStatus.PickUp;

        public bool IsCancelOrderVisible => Order?.Status == (int)OrderStatus.Created;

        /// <summary>
        /// Unlike RefNumber, puts no space between the label and the number; a null number shows as
        /// "-".
        /// </summary>
        public string TitleDetailPage => string.Format("{0}{1}", AppResources.Uniformity_Orders_Ref_Number, this._number ?? "-") ?? string.Empty;

        public string RefNumber => string.Format("{0} {1}", AppResources.Uniformity_Orders_Ref_Number, this._number ?? "-") ?? string.Empty;

        /// <summary>
        /// Falls back to an empty string when the status is null or has no icon in AssingIconState.
        /// </summary>
        public string StatusIcon => AssingIconState(Order?.Status) ?? string.Empty;

        public bool IsStatusSubtitleVisible => Order?.Status == (int)OrderStatus.Expired;

        /// <summary>
        /// For example, 120 points gives "120 ptos.", and a null Order gives "0 ptos.".
        /// </summary>
        public string Total => string.Format("{0} ptos.", Order?.Points ?? 0) ?? string.Empty;

        public bool IsCancelButtonVisible => Order?.Status == (int)OrderStatus.Created;

        public bool IsDeliveryConfirmationButtonVisible => Order?.Status == (int)OrderStatus.InProgress || Order?.Status == (int)OrderStatus.PickUp;

        /// <summary>
        /// Combines the three button conditions. For a pilot whose order is InProgress, both the
        /// delivery confirmation button and the edit option are visible, so the stack shows.
        /// </summary>
        public bool IsBottomSatckControlsVisible => IsCancelButtonVisible || IsDeliveryConfirmationButtonVisible || IsEditableOrderVisible;

        public string Base => Order?.CollectionBase ?? string.Empty;

        /// <summary>
        /// For example, a base of "Barcelona" gives true; an empty base gives false.
        /// </summary>
        public bool IsBaseBCN => Base.ToLowerInvariant() == _BaseBCN.ToLowerInvariant();

        public string Mobile => Order?.Mobile ?? string.Empty;

        /// <summary>
        /// Missing parts still leave their separators: with only the street "A" set, the result is
        /// "A , , ". This is why HaveAddress requires all four fields.
        /// </summary>
        public string Address => string.Format("{0} {1}, {2}, {3}", Order?.AddressStreet, Order?.AddressNumber, Order?.AddressZipCode, Order?.AddressPopulation) ?? string.Empty;

        /// <summary>
        /// Prefers the base pickup address when one exists; otherwise it fills the other template
        /// with the home address built by Address.
        /// </summary>
        public string PilotsReminderMessage
        {
            get
            {
                if (!string.IsNullOrEmpty(this.BasePickupAddress))
                {
                    return string.Format(AppResources.Uniformity_Pilot_Reminder_Message_CI, this.BasePickupAddress);
                }

                return string.Format(AppResources.Uniformity_Pilot_Reminder_Message_Base, this.Address);
            }
        }

        public string BasePickupAddress => Order?.BasePickupAddress ?? string.Empty;

        public string DNI => Order?.DNI ?? string.Empty;

        public string Comments => Order?.Comments ?? string.Empty;

        /// <summary>
        /// The pilot flag alone picks the subtitle resource, whatever the order status.
        /// </summary>
        public string OrderDetailSubtituleLabel => this.IsPilot ? AppResources.Uniformity_Order_Details_Subtitle_Label_Pilots : AppResources.Uniformity_Order_Details_Subtitle_Label_TCPs;

        /// <summary>
        /// True only when all three hold: the user is a pilot, the order is InProgress, and its
        /// collection base is not in _pilotsBasesDontShowPdf.
        /// </summary>
        public bool IsDownloadable
        {
            get
            {
                if (this.IsPilot)
                {
                    if (Order?.Status == (int)OrderStatus.InProgress)
                    {
                        // For example, "rome - fiumicino" matches an entry and gives false. A null
                        // CollectionBase matches no entry and so gives true.
                        return !_pilotsBasesDontShowPdf.Any(b => b.ToLowerInvariant() == Order?.CollectionBase?.ToLowerInvariant());
                    }

                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// The non-pilot counterpart of IsReminderCardPilotsVisible. It is computed, whereas the
        /// pilot flag is stored and set during loading.
        /// </summary>
        public bool IsReminderCardVisible => this.IsPilot == false && Order?.Status == (int)OrderStatus.InProgress;

        private bool _isReminderCardPilotsVisible;

        public bool IsReminderCardPilotsVisible
        {
            get => _isReminderCardPilotsVisible;
            set => SetProperty(ref _isReminderCardPilotsVisible, value);
        }

        /// <summary>
        /// Pilots may edit InProgress or PendingShipping orders; other users may edit only Created
        /// orders. Any other combination, including a null Order, returns false.
        /// </summary>
        public bool IsEditableOrderVisible
        {
            get
            {
                if (IsPilot && (Order?.Status == (int)OrderStatus.InProgress || Order?.Status == (int)OrderStatus.PendingShipping))
                {
                    return true;
                }
                else
                {
                    if (!IsPilot)
                    {
                        return Order?.Status == (int)OrderStatus.Created;
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Each of these getters builds a new command instance on every access.
        /// </summary>
        public IMvxCommand CmdDeliveryConfirmation => new MvxAsyncCommand(DoDeliveryConfirmation);

        public IMvxCommand CmdCancelOrder => new MvxAsyncCommand(DoCancelOrder);

        public IMvxCommand CmdEditOrder => new MvxAsyncCommand(DoEditOrder);

        public IMvxCommand CmdExportePilotPdf => new MvxAsyncCommand(DoExportePilotPdf);

        /// <summary>
        /// Wraps the load started in InitializeAsync so the view can bind to its running, completed
        /// or faulted state.
        /// </summary>
        public MvxNotifyTask LoadOrderByIdTask { get; private set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Resolves its dependencies from the MvvmCross IoC container, so each interface must be
        /// registered before this view model is constructed.
        /// </summary>
        public UniformityOrdersDetailViewModel()
        {
            this._managementUniformity = Mvx.IoCProvider.Resolve<IManagementUniformity>();
            this._uniformityConverter = Mvx.IoCProvider.Resolve<IUniformityConverter>();
            this._platformService = Mvx.IoCProvider.Resolve<IPlatformService>();
            this._messaging = Mvx.IoCProvider.Resolve<Gardaria.Employee.Services.IServices.IMessagingCenterService>();
        }
        #endregion

        #region Methods

        #region Navigation

        /// <summary>
        /// Navigation entry point with a container. The container must carry OrderListItem.Order,
        /// because its reference number and id are read directly. Setting IsPilot through the
        /// property notifies the view.
        /// </summary>
        public void Prepare(OrderDetailsContainer container)
        {
            this._inputParameter = container;
            this._number = container.OrderListItem.Order.ReferenceNumber;
            this._id = container.OrderListItem.Order.Id;
            IsPilot = container.IsPilot;
        }

        /// <summary>
        /// Entry point with string parameters. bool.TryParse leaves false for null or unparsable
        /// text: "True" gives true, while "yes" gives false.
        /// </summary>
        public void Init(string id, string number, string isPilot)
        {
            this._id = id;
            this._number = number;
            bool.TryParse(isPilot, out var isPilotValue);
            this._isPilot = isPilotValue;
            IsPilot = isPilotValue;
        }

        /// <summary>
        /// Starts the load without awaiting it and returns at once. Navigation therefore completes
        /// before the order arrives, and the view follows LoadOrderByIdTask instead.
        /// </summary>
        public override Task InitializeAsync()
        {
            LoadOrderByIdTask = MvxNotifyTask.Create(TryLoadOrderById);

            return Task.CompletedTask;
        }

        #endregion

        private async Task TryLoadOrderById()
        {
            await TryRun(async () =>
            {
                Order = await _managementUniformity.GetOrderById(Guid.Parse(_id), true);

                // Order.Products must be non-null here. Its count only sizes the list up front.
                var productList = new List<RatePaxPrice>(Order.Products.Count);

                foreach (ProductRequest item in Order.Products)
                {
                    // Each product becomes a row with its name in upper case and its quantity as
                    // text.
                    productList.Add(new RatePaxPrice(item.Name.ToUpper(), item.Quantity.ToString(), item.Points));
                }

                // Replaces the whole collection, so the bound list gets one property change
                // instead of one notification per item.
                RatePaxPrices = new MvxObservableCollection<RatePaxPrice>(productList);

                // These three flags are stored properties, so setting them notifies the view
                // directly.
                HaveComments = !string.IsNullOrEmpty(Order?.Comments);
                HaveAddress = !string.IsNullOrEmpty(Order?.AddressStreet) && !string.IsNullOrEmpty(Order?.AddressNumber) && !string.IsNullOrEmpty(Order?.AddressPopulation) && !string.IsNullOrEmpty(Order?.AddressZipCode);
                HavePickUpBaseAddress = !string.IsNullOrEmpty(Order?.BasePickupAddress);

                // IsCancelButtonVisible already reads the freshly loaded Order, so the reminder
                // snack appears only for Created orders.
                if (IsCancelButtonVisible)
                {
                    _snackBarService.ShowSnack(AppResources.Uniformity_Order_Detail_Reminder_Cancel_Message);
                }

                // Computed once after loading. It does not follow later changes to IsPilot or the
                // status.
                IsReminderCardPilotsVisible = IsPilot && !string.IsNullOrEmpty(PilotsReminderMessage) && Order?.Status == (int)OrderStatus.InProgress;

                // Raised after Order and the stored flags are set, so every getter reads the
                // loaded data.
                RaisePropertiesChanged(nameof(Base), nameof(IsBaseBCN), nameof(DNI), nameof(IsPilot), nameof(Mobile), nameof(IsDownloadable), nameof(StatusIcon), nameof(IsStatusSubtitleVisible), nameof(Comments));
                RaisePropertiesChanged(nameof(Address), nameof(BasePickupAddress));
                RaisePropertiesChanged(nameof(Total), nameof(IsCancelButtonVisible), nameof(IsBottomSatckControlsVisible), nameof(IsDeliveryConfirmationButtonVisible), nameof(IsReminderCardVisible), nameof(IsCancelOrderVisible), nameof(IsDeliveryConfirmationVisible), nameof(IsEditableOrderVisible), nameof(OrderDetailSubtituleLabel), nameof(PilotsReminderMessage));
            }, false);
        }

        /// <summary>
        /// Opens a feedback dialog. The exit callback simply returns false. The confirm callback
        /// validates the rating and comments and, when both are valid and this view model is not
        /// busy, saves the delivery confirmation, tracks it, asks the order list to refresh and
        /// closes this screen, returning true. In every other case it returns false.
        /// </summary>
        private async Task DoDeliveryConfirmation()
        {
            await TryRun(async () =>
            {
                var model = new FeedbackDialogParams(5) { Placeholder = AppResources.Holiday_Cancellation_Dialog_Editor_PlaceHolder };

                await _staffMessageService.ShowFeedbackDialogConfirmation(model,
                                                           AppResources.Uniformity_Feddback_Confirmation_Title,
                                                           AppResources.Holiday_Request_Dialog_Title_Exit,
                                                           () =>
                                                           {
                                                               return Task.FromResult(false);
                                                           },
                                                           AppResources.Uniformity_Feddback_Confirmation_Check_Button,
                                                           async () =>
                                                           {
                                                               model.IsBusy = true;
                                                               // Validation must run before IsValid is read;
                                                               // otherwise the comment's validity reflects an
                                                               // earlier state.
                                                               model.ValidateCommentsCommand.Execute();

                                                               if (model.Comments.IsValid && model.Rating.IsValid)
                                                               {
                                                                   // This is the view model's IsBusy, not the dialog
                                                                   // model's. While it is set, a valid submission falls
                                                                   // through and returns false.
                                                                   if (!IsBusy)
                                                                   {
                                                                       var deliveryConfirmation = new DeliveryConfirmationRequest
                                                                       {
                                                                           OrderId = Order.Id,
                                                                           Stars = model.Rating.Value,
                                                                           Comments = model.Comments.Value
                                                                       };

                                                                       await TryRun(async () =>
                                                                       {
                                                                           await _managementUniformity.SaveDeliveryConfirmation(deliveryConfirmation);
                                                                       });

                                                                       // Analytics runs on a worker thread with the current
                                                                       // local time. Because of ConfigureAwait(false), the
                                                                       // steps that follow may resume off the original
                                                                       // context.
                                                                       await Task.Run(() => this._managementStaffAnalytics.TrackUniformityConfirmationPickUp(deliveryConfirmation.OrderId.ToString(), deliveryConfirmation.Stars, deliveryConfirmation?.Comments ?? string.Empty, DateTime.Now)).ConfigureAwait(false);

                                                                       // The same string is used as both message and key,
                                                                       // so any subscriber to "RefreshOrders" reloads its
                                                                       // orders.
                                                                       _messaging.Send("RefreshOrders", "RefreshOrders");

                                                                       await _navigationService.Close(this);

                                                                       model.IsBusy = false;
                                                                       return await Task.FromResult(true);
                                                                   }
                                                               }

                                                               model.IsBusy = false;
                                                               return await Task.FromResult(false);
                                                           },
                                                           TextAlignment.Start);
            }, false);
        }

        /// <summary>
        /// Asks for confirmation with no action on the go-back choice. On acceptance it cancels the
        /// order, tracks the cancellation with the order's points, product count, reference, bases
        /// and date, then refreshes the order list and closes this screen.
        /// </summary>
        private async Task DoCancelOrder()
        {
            await TryRun(async () =>
            {
                await _staffMessageService.ShowConfirmation(AppResources.Uniformity_Details_Cancel_Order_Question, string.Empty, AppResources.Uniformity_Details_Cancel_Go_back, null, AppResources.Uniformity_Feddback_Confirmation_Check_Button, async () =>
                {
                    await TryRun(async () =>
                    {
                        await _managementUniformity.CancelOrder(Order.Id);
                    });

                    await Task.Run(() => this._managementStaffAnalytics.TrackUniformityCancellationRequest(Order.Id.ToString(), Order.Points, Order.Products.Count, Order.ReferenceNumber, Order.Base, Order.BasePickupAddress, Order.Date, DateTime.Now)).ConfigureAwait(false);

                    _messaging.Send("RefreshOrders", "RefreshOrders");

                    await _navigationService.Close(this);
                });
            }, false);
        }

        /// <summary>
        /// Turns the order into an editable cart. The container's UniformityContainer is filled
        /// with the order details, the cart is saved once with an empty product list and the
        /// order's points, then filled with the converted products and saved again before opening
        /// the cart screen. It relies on ShoppingCartContainer and its UniformityContainer being
        /// present in _inputParameter.
        /// </summary>
        private async Task DoEditOrder()
        {
            FillOrderEditProperties();

            _inputParameter.ShoppingCartContainer.Products = new List<ProductInBasket>();
            _inputParameter.ShoppingCartContainer.UniformityContainer.Points = Order.Points;

            await _managementUniformity.SaveShoppingCartContainer(_inputParameter.ShoppingCartContainer);

            // Each order product is converted into a basket item, so the cart screen starts with
            // exactly the order's lines.
            foreach (var item in Order.Products)
            {
                _inputParameter.ShoppingCartContainer.Products.Add(_uniformityConverter.GetUniformityProductInBasketFromDto(item));
            }

            await _managementUniformity.SaveShoppingCartContainer(_inputParameter.ShoppingCartContainer);

            await _navigationService.Navigate<UniformityShoppingCartViewModel, ShoppingCartContainer>(this._inputParameter.ShoppingCartContainer);
        }

        /// <summary>
        /// Copies the order's status, id, base, contact data, addresses and comments into the cart
        /// so the edit flow knows which order it changes. It does nothing when UniformityContainer
        /// is null, and the status defaults to 0 when Order is null.
        /// </summary>
        private void FillOrderEditProperties()
        {
            if (this._inputParameter.ShoppingCartContainer.UniformityContainer != null)
            {
                this._inputParameter.ShoppingCartContainer.UniformityContainer.OrderStatusToEdit = Order?.Status ?? 0;
                this._inputParameter.ShoppingCartContainer.UniformityContainer.OrderIdToEdit = Order?.Id.ToString();
                this._inputParameter.ShoppingCartContainer.UniformityContainer.CollectionBase = Order?.CollectionBase;
                this._inputParameter.ShoppingCartContainer.UniformityContainer.DNI = Order?.DNI;
                this._inputParameter.ShoppingCartContainer.UniformityContainer.Mobile = Order?.Mobile;
                this._inputParameter.ShoppingCartContainer.UniformityContainer.BasePickupAddress = Order?.BasePickupAddress;
                this._inputParameter.ShoppingCartContainer.UniformityContainer.AddressStreet = Order?.AddressStreet;
                this._inputParameter.ShoppingCartContainer.UniformityContainer.AddressNumber = Order?.AddressNumber;
                this._inputParameter.ShoppingCartContainer.UniformityContainer.AddressPopulation = Order?.AddressPopulation;
                this._inputParameter.ShoppingCartContainer.UniformityContainer.AddressZipCode = Order?.AddressZipCode;
                this._inputParameter.ShoppingCartContainer.UniformityContainer.Comments = Order?.Comments;
            }
        }

        /// <summary>
        /// If the order already has a pickup document, it is opened locally and the method returns.
        /// Otherwise a signature dialog is shown, and a valid signature leads to the
        /// order-generation screen, with the order re-sent as a request and SendPDFToBackOffice set
        /// to true.
        /// </summary>
        private async Task DoExportePilotPdf()
        {
            if (Order.PickupDocument != null)
            {
                try
                {
                    // The file name is the reference number, a hyphen and the order date formatted
                    // as day-month-year, with a .pdf extension.
                    var pdfName = $"{Order.ReferenceNumber}-{Order.Date:dd-MM-yyyy}.pdf";
                    this._platformService.OpenPdf(Order.PickupDocument, pdfName);
                }
                catch (Exception ex)
                {
                    // A failure to open the PDF is shown as an alert that carries the exception
                    // message, not rethrown.
                    await this._staffMessageService.ShowMoreAlert(AppResources.Uniformity_Order_Detail_Open_Pdf, ex.Message);
                }

                // Returning here keeps an existing document from also starting the signature flow.
                return;
            }

            await TryRun(async () =>
            {
                var model = new SignatureDialogParams();

                await _staffMessageService.ShowSignatureDialog(model,
                                                           AppResources.Uniformity_Signature_Dialog_Title,
                                                           AppResources.Holiday_Request_Dialog_Title_Exit,
                                                           () =>
                                                           {
                                                               return Task.FromResult(false);
                                                           },
                                                           AppResources.Uniformity_Signature_Dialog_Check_Button,
                                                           async () =>
                                                           {
                                                               model.IsBusy = true;
                                                               // Validation must run before IsValid is read, so an
                                                               // empty signature is rejected.
                                                               model.SignaturePointsBase64.ValidateCommand.Execute(null);

                                                               if (model.SignaturePointsBase64.IsValid)
                                                               {
                                                                   if (!IsBusy)
                                                                   {
                                                                       // Reuses the loaded order's id, reference and date,
                                                                       // so the generated PDF belongs to this order instead
                                                                       // of a new one.
                                                                       var confirmationContainer = new ConfirmationContainer
                                                                       {
                                                                           ShoppingCartContainer = _inputParameter.ShoppingCartContainer,
                                                                           OrderResultResponse = new Staff.Uniformity.Api.Entities.Response.OrderResultResponse() { Id = Order.Id, OrderNumber = Order.ReferenceNumber },
                                                                           OrderRequest = _uniformityConverter.GetUniformityOrderRequestFromDto(Order),
                                                                           SignaturePointsBase64 = model.SignaturePointsBase64.Value,
                                                                           CreationPDFDate = Order.Date,
                                                                           SendPDFToBackOffice = true
                                                                       };

                                                                       await _navigationService.Navigate<UniformityGenerateOrderViewModel, ConfirmationContainer>(confirmationContainer);

                                                                       model.IsBusy = false;
                                                                       return await Task.FromResult(true);
                                                                   }
                                                               }

                                                               model.IsBusy = false;
                                                               return await Task.FromResult(false);
                                                           },
                                                           TextAlignment.Start);
            }, false);
        }

        /// <summary>
        /// Maps a status to its icon file name. A null status or one without a case returns an
        /// empty string.
        /// </summary>
        private string AssingIconState(int? state)
        {
            var iconState = "";

            if (state != null)
            {
                switch (state)
                {
                    case (int)OrderStatus.Cancelled:
                        iconState = "icon_alert_cancel.svg";
                        break;
                    case (int)OrderStatus.InProgress:
                        iconState = "pending-gasto.svg";
                        break;
                    case (int)OrderStatus.Delivered:
                        iconState = "icon_ok_gasto_copy.svg";
                        break;
                    case (int)OrderStatus.Expired:
                        iconState = "ko-gasto.svg";
                        break;
                    case (int)OrderStatus.Created:
                        iconState = "ok-gasto.svg";
                        break;
                    case (int)OrderStatus.PendingShipping:
                       iconState = "proceso_de_envio.svg"; break;
                    case (int)OrderStatus.PickUp:
                        iconState = "pendiente_recoger_en_base.svg"; 
                        break;
                    case (int)OrderStatus.DeliveredHome:
                        iconState = "pendiente_recoger.svg";
                        break;
                }
            }

            return iconState;
        }


        #endregion
    }
}
