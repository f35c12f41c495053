/*
 * Runs the uniform order form for one shopping cart, from preparing the form to sending the order.
 * MvvmCross passes the cart to Prepare, which builds the phone-country and insignia-delivery
 * options, decides which address and base sections show for TCP and pilot users, attaches
 * validation rules and pre-fills the fields when an existing order is being edited.
 * InitializeAsync then starts two concurrent loads. One reads the remote product configuration,
 * which sets the jacket/badge flags and the label texts. The other loads the bases that have an
 * address for the pickup picker. The visibility flags are shared state: Prepare, the property
 * setters and the loads write them, and FormValidate and DoSendOrderRequest read them to choose
 * which fields to check and send. The send command validates the form, builds an OrderRequest,
 * saves or updates it, records analytics and navigates to the confirmation screen, or shows an
 * error snack if validation fails.
 */
using FluentDateTime;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;
using Gardaria.Employee.Staff.MVVM.Models.Base;
using Gardaria.Employee.Staff.MVVM.Models.Enums;
using Xamarin.Forms;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Staff.MVVM.Utils;
using System.Collections.Generic;
using System;
using System.Linq;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;
using Gardaria.Employee.MVVM.Models.RemoteConfig;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Services.Models;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity
{
    /// <summary>
    /// Implementing IMvxViewModel&lt;ShoppingCartContainer&gt; makes navigation deliver the cart
    /// through Prepare, which runs before InitializeAsync.
    /// </summary>
    public class UniformityRequestOrderFormViewModel : BaseStaffViewModel, IUniformityRequestOrderFormViewModel, IMvxViewModel<ShoppingCartContainer>
    {
        #region "Const"

        // Country Code
        const string _phoneCodeES = "+34";
        /// <summary>
        /// Each prefix is exactly three characters long. SetCountryByPhoneCode compares the first
        /// three characters of a stored mobile with these constants, and FillOrderFieldsToEdit
        /// strips three characters, so a prefix of another length would break both.
        /// </summary>
        const string _phoneCodeFR = "+33";
        const string _phoneCodeIT = "+39";

        // Country
        const string _ES = "ES";
        /// <summary>
        /// These codes become CountryCode.Country in InternationalCodes and are also what
        /// SetCountryByPhoneCode returns.
        /// </summary>
        const string _FR = "FR";
        const string _IT = "IT";

        // Base Insignia
        const string _BARCELONA = "BARCELONA";
        /// <summary>
        /// _BARCELONA is the insignia pickup base. It is shown in the base delivery option,
        /// compared with the cart's upper-cased base in Prepare, and sent as BasePickupInsignia,
        /// with this address sent as BasePickupInsigniaAddress.
        /// </summary>
        const string _BARCELONA_ADDRESS = "Calle Ejemplo, 1";

        /// <summary>
        /// Both loads are started through MvxNotifyTask without being awaited, so they run
        /// concurrently, the view can bind to their status, and this method returns at once. They
        /// can finish in either order, and both read the cart and flags that Prepare has already
        /// set.
        /// </summary>
        public override async Task InitializeAsync()
        {
            LoadProductsConfigTask = MvxNotifyTask.Create(TryLoadProductsConfig);

            LoadBasesTask = MvxNotifyTask.Create(TryLoadBases);

            // Awaiting a completed task only satisfies the async signature.
            await Task.CompletedTask;
        }

        #endregion

        #region "Fields"

        /// <summary>
        /// Stays null until TryLoadProductsConfig finishes; it is passed on to the confirmation
        /// screen as it stands.
        /// </summary>
        private RemoteConfigProducts _remoteConfigProducts;
        protected readonly IUniformityConverter _uniformityConverter;
        protected readonly IManagementUniformity _managementUniformity;

        private ShoppingCartContainer _shoppingCartContainer;
        private List<CountryCode> _internationalCodes;
        private string _prefix;
        private string _country;
        private bool _isValidForm;
        /// <summary>
        /// Each ValidatableObject field is created once in the constructor and never replaced. The
        /// public setters copy only the Value, so bindings and the rules added by
        /// SetFieldsValidations stay on the same instance.
        /// </summary>
        private ValidatableObject<string> _phone;
        private string _comments;
        private string _privacyPolicy;
        private IEnumerable<IEnumerable<Point>> _signaturePoints;
        private ValidatableObject<string> _signaturePointsBase64;
        private bool _isDeliveryAddressVisible;
        private bool _isCheckBoxCIBaseSelectVisible;
        /// <summary>
        /// TCP bases that get no delivery address form; the cart's base is compared against them
        /// case-insensitively in Prepare.
        /// </summary>
        private readonly List<string> _tcpsBasesWithoutAddress = new List<string>() { "BARCELONA" };
        private bool _isCIBaseChecked;
        /// <summary>
        /// Country contracts for which non-TCP users get the delivery address form and the CI-base
        /// checkbox.
        /// </summary>
        private readonly List<string> _pilotsCountryContractBasesWithAddress = new List<string>() { "FR", "IT" };
        private ValidatableObject<string> _addressStreet;
        private ValidatableObject<string> _addressNumber;
        private ValidatableObject<string> _addressPopulation;
        private ValidatableObject<string> _addressZipCode;
        private ValidatableObject<BaseResponse> _selectedBaseCI;
        private MvxObservableCollection<BaseResponse> _basePickOptionsCI;
        private bool _isBasePickUpCIVisible;

        private ValidatableObject<DeliveryOption> _selectedVestAndBadgeBaseDelivery;
        private List<DeliveryOption> _vestAndBadgeBaseDeliveryPickOptions;
        private bool _isOrderContainsJacketOrBadge;
        /// <summary>
        /// Starts enabled. Prepare disables it when a non-TCP user's base is Barcelona, because the
        /// option is then fixed to pickup on base.
        /// </summary>
        private bool _vestAndBadgeBaseDeliveryPickOptionsEnabled = true;
        /// <summary>
        /// Both label texts stay empty until TryLoadProductsConfig picks the variant that matches
        /// the cart contents.
        /// </summary>
        private string _uniformityRequestOrderCheckboxAddressLabel = string.Empty;
        private string _uniformityRequestOrderBaseAddressLabel = string.Empty;

        public ShoppingCartContainer ShoppingCartContainer
        {
            get => _shoppingCartContainer;
            set => SetProperty(ref _shoppingCartContainer, value);
        }

        public List<CountryCode> InternationalCodes
        {
            get => _internationalCodes;
            set => SetProperty(ref _internationalCodes, value);
        }

        public string Prefix
        {
            get => _prefix;
            set => SetProperty(ref _prefix, value);
        }

        public string Country
        {
            get => _country;
            set => SetProperty(ref _country, value);
        }

        public bool IsValidForm
        {
            get => _isValidForm;
            set => SetProperty(ref _isValidForm, value);
        }

        public ValidatableObject<string> Phone
        {
            get => _phone;
            // Copies only the Value into the existing instance. A null argument sets Value to null
            // instead of replacing the object.
            set => _phone.Value = value?.Value;
        }

        public string Comments
        {
            get => _comments;
            set => SetProperty(ref _comments, value);
        }

        public string PrivacyPolicy
        {
            get => _privacyPolicy;
            set => SetProperty(ref _privacyPolicy, value);
        }

        /// <summary>
        /// Computed from the cart on each read with no change notification, so it is only
        /// meaningful once Prepare has set ShoppingCartContainer.
        /// </summary>
        public bool IsSignatureVisible => ShoppingCartContainer.UniformityContainer.IsPilot;

        public IEnumerable<IEnumerable<Point>> SignaturePoints
        {
            get => _signaturePoints;
            set => SetProperty(ref _signaturePoints, value);
        }

        public ValidatableObject<string> SignaturePointsBase64
        {
            get => _signaturePointsBase64;
            set => _signaturePointsBase64.Value = value?.Value;
        }

        public bool IsDeliveryAddressVisible 
        {
            get => _isDeliveryAddressVisible;
            set => SetProperty(ref _isDeliveryAddressVisible, value);
        }

        public bool IsCheckBoxCIBaseSelectVisible
        {
            get => _isCheckBoxCIBaseSelectVisible;
            set => SetProperty(ref _isCheckBoxCIBaseSelectVisible, value);
        }

        /// <summary>
        /// Checking the box shows the base picker and hides the address form, unless the insignia
        /// delivery is SentHome. For example, checked with PickUpOnBase gives an address form that
        /// is hidden and a picker that is shown, while unchecked always shows the address form.
        /// </summary>
        public bool IsCIBaseChecked
        {
            get => _isCIBaseChecked;
            set
            {
                // Uses the incoming value rather than the stored field, because the field is only
                // updated after both flags are set.
                IsDeliveryAddressVisible = !value || 
                                           SelectedVestAndBadgeBaseDelivery?.Value?.Type == DeliveryType.SentHome;
                IsBasePickUpCIVisible = value;

                SetProperty(ref _isCIBaseChecked, value);
            }
        }

        public ValidatableObject<string> AddressStreet
        {
            get => _addressStreet;
            set => _addressStreet.Value = value?.Value;
        }

        public ValidatableObject<string> AddressNumber
        {
            get => _addressNumber;
            set => _addressNumber.Value = value?.Value;
        }

        public ValidatableObject<string> AddressPopulation
        {
            get => _addressPopulation;
            set => _addressPopulation.Value = value?.Value;
        }

        public ValidatableObject<string> AddressZipCode
        {
            get => _addressZipCode;
            set => _addressZipCode.Value = value?.Value;
        }

        public ValidatableObject<BaseResponse> SelectedBaseCI
        {
            get => _selectedBaseCI;
            set
            {
                // Writing to Value bypasses SetProperty, so the change is raised by hand to
                // refresh the bindings.
                _selectedBaseCI.Value = value?.Value;
                RaisePropertiesChanged(nameof(SelectedBaseCI));
            }
        }

        public MvxObservableCollection<BaseResponse> BasePickOptionsCI
        {
            get => _basePickOptionsCI;
            set => SetProperty(ref _basePickOptionsCI, value);
        }

        public bool IsBasePickUpCIVisible
        {
            get => _isBasePickUpCIVisible;
            set => SetProperty(ref _isBasePickUpCIVisible, value);
        }

        public bool VestAndBadgeBaseDeliveryPickOptionsEnabled
        {
            get => _vestAndBadgeBaseDeliveryPickOptionsEnabled;
            set => SetProperty(ref _vestAndBadgeBaseDeliveryPickOptionsEnabled, value);
        }

        public ValidatableObject<DeliveryOption> SelectedVestAndBadgeBaseDelivery
        {
            get => _selectedVestAndBadgeBaseDelivery;
            set
            {
                _selectedVestAndBadgeBaseDelivery.Value = value?.Value;
                // The address form shows when the CI checkbox is visible but unchecked, or when
                // the delivery is SentHome. For example, with the checkbox hidden, SentHome gives
                // true and PickUpOnBase gives false.
                IsDeliveryAddressVisible = (IsCheckBoxCIBaseSelectVisible && !IsCIBaseChecked) || value?.Value.Type == DeliveryType.SentHome;
                RaisePropertiesChanged(nameof(SelectedVestAndBadgeBaseDelivery), nameof(IsDeliveryAddressVisible));
            }
        }

        public List<DeliveryOption> VestAndBadgeBaseDeliveryPickOptions
        {
            get => _vestAndBadgeBaseDeliveryPickOptions;
            set => SetProperty(ref _vestAndBadgeBaseDeliveryPickOptions, value);
        }

        public bool IsOrderContainsJacketOrBadge
        {
            get => _isOrderContainsJacketOrBadge;
            set => SetProperty(ref _isOrderContainsJacketOrBadge, value);
        }

        public string UniformityRequestOrderCheckboxAddressLabel
        {
            get => _uniformityRequestOrderCheckboxAddressLabel;
            set => SetProperty(ref _uniformityRequestOrderCheckboxAddressLabel, value);
        }

        public string UniformityRequestOrderBaseAddressLabel
        {
            get => _uniformityRequestOrderBaseAddressLabel;
            set => SetProperty(ref _uniformityRequestOrderBaseAddressLabel, value);
        }

        #endregion

        #region "Commands"   
        
        /// <summary>
        /// The expression body creates a new command on every read. It can run only while the view
        /// model is not busy, which blocks a second submission during a send.
        /// </summary>
        public IMvxAsyncCommand CmdSendOrderRequest =>
            new MvxAsyncCommand(DoSendOrderRequest, () => !IsBusy);

        #endregion

        #region "Task"

        /// <summary>
        /// Assigned in InitializeAsync so the view can bind to the load status.
        /// </summary>
        public MvxNotifyTask LoadBasesTask { get; set; }
        public MvxNotifyTask LoadProductsConfigTask { get; set; }

        public EmployeeUser User { get; set; }

        #endregion

        /// <summary>
        /// Resolves the services from the MvvmCross container and creates every ValidatableObject
        /// up front, because Prepare and SetFieldsValidations write into them.
        /// </summary>
        public UniformityRequestOrderFormViewModel()
        {
            _uniformityConverter = Mvx.IoCProvider.Resolve<IUniformityConverter>();
            _managementUniformity = Mvx.IoCProvider.Resolve<IManagementUniformity>();

            _phone = new ValidatableObject<string>();
            _signaturePointsBase64 = new ValidatableObject<string>();
            _addressStreet = new ValidatableObject<string>();
            _addressNumber = new ValidatableObject<string>();
            _addressPopulation = new ValidatableObject<string>();
            _addressZipCode = new ValidatableObject<string>();
            _selectedBaseCI = new ValidatableObject<BaseResponse>();
            _selectedVestAndBadgeBaseDelivery = new ValidatableObject<DeliveryOption>();
        }

        /// <summary>
        /// Runs in this order: option lists, TCP or pilot visibility, validation rules, contract
        /// country, edit-mode pre-fill (which may overwrite Country), then the privacy text.
        /// </summary>
        public void Prepare(ShoppingCartContainer shoppingCartContainer)
        {
            ShoppingCartContainer = shoppingCartContainer;

            // Each entry pairs a country with its dialling prefix, its flag icon and its own
            // phone-number rule, and all three share the same invalid-phone message.
            InternationalCodes = new List<CountryCode>()
            {
                new CountryCode { Country = _ES, Code = _phoneCodeES, 
                                  SvgIcon = "spain.svg",
                                  Validation = new ES_PhoneNumberRule<string> { ValidationMessage = AppResources.Uniformity_Request_Invalid_Phone_Error_Message }},

                new CountryCode { Country = _FR, Code = _phoneCodeFR, 
                                  SvgIcon = "france.svg",
                                  Validation = new FR_PhoneNumberRule<string> { ValidationMessage = AppResources.Uniformity_Request_Invalid_Phone_Error_Message }},

                new CountryCode { Country = _IT, Code = _phoneCodeIT, 
                                  SvgIcon = "italy.svg",
                                  Validation = new IT_PhoneNumberRule<string> { ValidationMessage = AppResources.Uniformity_Request_Invalid_Phone_Error_Message }}
            };

            // The order of this list matters: the Barcelona branch below selects index 1, the
            // PickUpOnBase option.
            VestAndBadgeBaseDeliveryPickOptions = new List<DeliveryOption>()
            {
                new DeliveryOption { Type = DeliveryType.SentHome, Text = AppResources.Vest_And_Badge_Base_Delivery_PickOptions_In_Home },
                new DeliveryOption { Type = DeliveryType.PickUpOnBase, Text = string.Format(AppResources.Vest_And_Badge_Base_Delivery_PickOptions_In_Base, _BARCELONA) }
            };

            if (ShoppingCartContainer.UniformityContainer.IsTCP)
            {
                // For TCP users the address form is hidden only when the base matches a listed
                // base case-insensitively; for example, "barcelona" matches "BARCELONA" and hides
                // the form. TCP users never get the CI base picker.
                IsDeliveryAddressVisible = !_tcpsBasesWithoutAddress.Any(x => x.ToLowerInvariant() == shoppingCartContainer.UniformityContainer.Base.ToLowerInvariant());
                IsBasePickUpCIVisible = false;
            }
            else
            {
                // Non-TCP users at Barcelona have insignia pickup fixed to the base and the picker
                // disabled. Both changes are raised by hand, because the Value write bypasses the
                // setter.
                if (shoppingCartContainer.UniformityContainer.Base.ToUpperInvariant() == _BARCELONA)
                {
                    SelectedVestAndBadgeBaseDelivery.Value = VestAndBadgeBaseDeliveryPickOptions[1];
                    VestAndBadgeBaseDeliveryPickOptionsEnabled = false;

                    RaisePropertiesChanged(nameof(SelectedVestAndBadgeBaseDelivery),
                                           nameof(VestAndBadgeBaseDeliveryPickOptionsEnabled));
                }

                // For example, contract "fr" gives true and "ES" gives false. The checkbox mirrors
                // this for now, and TryLoadProductsConfig narrows it once the product
                // configuration is known.
                IsDeliveryAddressVisible = _pilotsCountryContractBasesWithAddress.Any(x => x.ToLowerInvariant() == shoppingCartContainer.UniformityContainer.CountryContract.ToLowerInvariant());

                IsCheckBoxCIBaseSelectVisible = IsDeliveryAddressVisible;
            }

            SetFieldsValidations();

            Country = ShoppingCartContainer?.UniformityContainer?.CountryContract ?? string.Empty;

            // A non-empty OrderIdToEdit means an existing order is being edited, so its stored
            // values are loaded into the form.
            if (!string.IsNullOrEmpty(shoppingCartContainer.UniformityContainer.OrderIdToEdit))
            {
                FillOrderFieldsToEdit();
            }

            PrivacyPolicy = ShoppingCartContainer.UniformityContainer.IsTCP 
                                                    ? AppResources.Uniformity_Request_Order_Bottom_Privacy_Label_Form_TCPs 
                                                    : AppResources.Uniformity_Request_Order_Bottom_Privacy_Label_Form_Pilots;
        }

        /// <summary>
        /// Refreshes the remote configuration and reads the list of split products. Cart product
        /// names are compared with that list ignoring case. For example, with cart [Shirt, Jacket]
        /// and split [jacket], the cart contains a jacket or badge and also a product outside the
        /// list, so the label texts use the special-products variants. A cart of [Jacket] alone
        /// hides the checkbox and uses the plain variants.
        /// </summary>
        private async Task TryLoadProductsConfig() => await TryRun(async () =>
        {
            await _remoteConfigurationService.FetchAndActivateAsync();
            _remoteConfigProducts = await _remoteConfigurationService.GetAsync<RemoteConfigProducts>("UniformityProductsConfig");

            // For pilots, the base picker shows only when the address form is hidden and at least
            // one product is outside the split list. This overwrites the value that Prepare or the
            // checkbox set.
            if (ShoppingCartContainer.UniformityContainer.IsPilot)
            {
                IsBasePickUpCIVisible = !IsDeliveryAddressVisible && ShoppingCartContainer.Products.Any(
                    p => _remoteConfigProducts.SplitProducts.All(
                        sp => !sp.ToLower().Equals(p.Name.ToLower())));
            }

            IsOrderContainsJacketOrBadge = ShoppingCartContainer.Products.Any(
                    p => _remoteConfigProducts.SplitProducts.Any(
                        sp => sp.ToLower().Equals(p.Name.ToLower())));

            var isNotClothingOrBadge = ShoppingCartContainer.Products.Any(
                    p => _remoteConfigProducts.SplitProducts.All(
                        sp => !sp.ToLower().Equals(p.Name.ToLower())));

            // The final parenthesised term is true for either value of the flag, so the checkbox
            // shows exactly when the address form is visible and some product is outside the split
            // list.
            IsCheckBoxCIBaseSelectVisible = IsDeliveryAddressVisible && isNotClothingOrBadge && (IsOrderContainsJacketOrBadge || !IsOrderContainsJacketOrBadge);

            // Jackets and Badges
            UniformityRequestOrderCheckboxAddressLabel = isNotClothingOrBadge && IsOrderContainsJacketOrBadge 
                ? AppResources.Uniformity_Request_Order_Checkbox_Address_With_Specials_Products 
                : AppResources.Uniformity_Request_Order_Checkbox_Address_Without_Specials_Products;

            UniformityRequestOrderBaseAddressLabel = isNotClothingOrBadge && IsOrderContainsJacketOrBadge
                ? AppResources.Uniformity_Request_Order_Base_Address_With_Specials_Products
                : AppResources.Uniformity_Request_Order_Base_Address_Without_Specials_Products;

            RaisePropertiesChanged(nameof(IsOrderContainsJacketOrBadge),
                                   nameof(IsBasePickUpCIVisible));

        });

        /// <summary>
        /// Bases without an address are dropped, because a selected base's address is what
        /// GetBasePickUpAddress sends as the pickup address.
        /// </summary>
        private async Task TryLoadBases() => await TryRun(async () =>
        {
            var basesResponse = await _managementUniformity.GetBases();

            var basesWithAddress = basesResponse.Where(b => !string.IsNullOrEmpty(b.Address));

            BasePickOptionsCI = new MvxObservableCollection<BaseResponse>(basesWithAddress);

            if (!string.IsNullOrEmpty(ShoppingCartContainer.UniformityContainer.OrderIdToEdit))
            {
                // In edit mode the stored pickup address is matched exactly. If nothing matches,
                // the selection is left null, and FormValidate then rejects it while the picker is
                // visible.
                SelectedBaseCI.Value = BasePickOptionsCI?.FirstOrDefault(b => b.Address == ShoppingCartContainer?.UniformityContainer?.BasePickupAddress);
                RaisePropertiesChanged(nameof(SelectedBaseCI));
            }
        });

        /// <summary>
        /// Nothing is sent unless FormValidate passes; otherwise only the error snack is shown.
        /// </summary>
        private async Task DoSendOrderRequest() => await TryRun(async () =>
        {
            IsValidForm = FormValidate();

            if (IsValidForm)
            {
                // Base uses the chosen CI base name only when the picker is visible and a base is
                // selected, and falls back to the cart's base otherwise. Mobile joins the prefix
                // and the number, for example "+33" followed by the digits. The address and pickup
                // fields are sent only when their section is visible, and the insignia fields only
                // when the order has a jacket or badge.
                var order = new OrderRequest
                {
                    ADBase = ShoppingCartContainer.UniformityContainer.Base,
                    Base = SelectedBaseCI.Value != null && IsBasePickUpCIVisible ? SelectedBaseCI.Value.Name 
                                                                                          : ShoppingCartContainer.UniformityContainer.Base,

                    DNI = ShoppingCartContainer.UniformityContainer.DNI ?? string.Empty,
                    Mobile = Prefix + Phone.Value,
                    Comments = Comments,
                    BasePickupAddress = IsBasePickUpCIVisible ? GetBasePickUpAddress() : string.Empty,
                    AddressStreet = IsDeliveryAddressVisible ? AddressStreet?.Value : string.Empty,
                    AddressNumber = IsDeliveryAddressVisible ? AddressNumber?.Value : string.Empty,
                    AddressPopulation = IsDeliveryAddressVisible ? AddressPopulation?.Value : string.Empty,
                    AddressZipCode = IsDeliveryAddressVisible ? AddressZipCode?.Value : string.Empty,

                    BasePickupInsignia = IsOrderContainsJacketOrBadge && SelectedVestAndBadgeBaseDelivery.Value != null ? _BARCELONA : string.Empty,
                    BasePickupInsigniaAddress = IsOrderContainsJacketOrBadge && SelectedVestAndBadgeBaseDelivery.Value != null ? _BARCELONA_ADDRESS : string.Empty,
                    DeliveryTypeInsignia = IsOrderContainsJacketOrBadge ? (int)SelectedVestAndBadgeBaseDelivery?.Value.Type : 0,

                    SignatureImage = SignaturePointsBase64?.Value ?? string.Empty,
                    Rank = ShoppingCartContainer.UniformityContainer.Range ?? string.Empty,
                    Email = ShoppingCartContainer.UniformityContainer.Email ?? string.Empty,
                    Gender = ShoppingCartContainer.UniformityContainer.Gender ?? string.Empty,
                    Points = ShoppingCartContainer.UniformityContainer.Points,
                    Products = ShoppingCartContainer.Products.Select(p => _uniformityConverter.GetUniformityProductRequestFromDto(p)).ToList()
                };

                // Edit mode is detected here from OrderStatusToEdit differing from None, whereas
                // Prepare and TryLoadBases use a non-empty OrderIdToEdit.
                var orderResponse = ShoppingCartContainer.UniformityContainer.OrderStatusToEdit != (int)OrderStatus.None
                                        ? await _managementUniformity.UpdateRequestOrder(order, ShoppingCartContainer.UniformityContainer.UserId, ShoppingCartContainer.UniformityContainer.OrderIdToEdit)
                                        : await _managementUniformity.SaveRequestOrder(order, ShoppingCartContainer.UniformityContainer.UserId);

                // Tracking runs on a thread-pool thread and is awaited, so navigation waits for
                // it. ConfigureAwait(false) lets the rest of the method continue without returning
                // to the captured context.
                await Task.Run(() =>
                    _managementStaffAnalytics.TrackUniformityRequest(orderResponse.Id.ToString(),
                                                                     orderResponse.OrderNumber,
                                                                     order.Base,
                                                                     order.BasePickupAddress,
                                                                     order.Gender,
                                                                     order.Rank,
                                                                     order.Products.Count,
                                                                     order.Points,
                                                                     ShoppingCartContainer.UniformityContainer.UserId,
                                                                     DateTime.Now)
                                                                     ).ConfigureAwait(false);

                // Hands the confirmation screen everything it displays: the sent order, the server
                // response, the product configuration, the cart and the signature. It also sets
                // the flag for sending the PDF to the back office.
                ConfirmationContainer confirmationContainer = new ConfirmationContainer()
                {
                    OrderRequest = order,
                    RemoteConfigProducts = _remoteConfigProducts,
                    ShoppingCartContainer = ShoppingCartContainer,
                    OrderResultResponse = orderResponse,
                    SignaturePointsBase64 = SignaturePointsBase64.Value,
                    SendPDFToBackOffice = true
                };

                await _navigationService.Navigate<UniformityOrderComfirmationViewModel, ConfirmationContainer>(confirmationContainer);
            }
            else
            {
                _snackBarService.ShowSnack(AppResources.Uniformity_Request_Form_Error_Invalidate,
                                           snackColor: Color.FromHex("#d2460c"));
            }


        });

        /// <summary>
        /// Chooses the pickup address in this order: the selected CI base's address first. Then,
        /// when the address form is hidden, it uses the fixed Barcelona resource text for TCP
        /// users, formatted as "address, postal code", or the address of the loaded base whose name
        /// matches the cart's base for pilots. Otherwise it returns an empty string. It is only
        /// called while the base picker is visible.
        /// </summary>
        string GetBasePickUpAddress()
        {
            if (SelectedBaseCI?.Value?.Address != null)
            {
                return SelectedBaseCI?.Value?.Address;
            }
            else
            {
                if (!IsDeliveryAddressVisible && ShoppingCartContainer.UniformityContainer.IsTCP)
                {
                    // TCP only from Barcelona.
                    return $"{AppResources.Uniformity_Reminder_TCP_Reminder_BCN_Text_Address}, {AppResources.Uniformity_Reminder_TCP_Reminder_BCN_Text_PostalCode}";
                }
                else if (!IsDeliveryAddressVisible && ShoppingCartContainer.UniformityContainer.IsPilot)
                {                   
                    // The name match ignores case. If no loaded base matches, FirstOrDefault
                    // yields null, so the address is null.
                    return BasePickOptionsCI.Where(b => b.Name.ToLowerInvariant() == ShoppingCartContainer.UniformityContainer.Base.ToLowerInvariant()).FirstOrDefault()?.Address;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Using &amp;= runs every Validate call even after a failure, so each checked field is
        /// evaluated. Which fields are checked follows the current visibility flags.
        /// </summary>
        bool FormValidate()
        {
            bool isValid = Phone.Validate();

            if (IsOrderContainsJacketOrBadge) { isValid &= SelectedVestAndBadgeBaseDelivery.Validate(); }

            if (IsBasePickUpCIVisible) { isValid &= SelectedBaseCI.Validate(); }

            // Within this group, && stops at the first failing field, so later address fields are
            // not validated until the earlier ones pass.
            if (IsDeliveryAddressVisible) { isValid &= AddressStreet.Validate() && AddressNumber.Validate() && AddressPopulation.Validate() && AddressZipCode.Validate(); }

            // A signature is required only for pilots, matching IsSignatureVisible.
            if (ShoppingCartContainer.UniformityContainer.IsPilot) { isValid &= SignaturePointsBase64.Validate(); }

            return isValid;
        }

        /// <summary>
        /// One not-empty rule is built as a template, and each string field gets its own DeepClone
        /// of the list instead of sharing a single list.
        /// </summary>
        void SetFieldsValidations()
        {
            var _rulesMessage = AppResources.Expenses_Line_Error_Empty;

            var validationRule = new List<IValidationRule<string>>
            {
                new IsNotNullOrEmptyRule<string>{ ValidationMessage = _rulesMessage }
            };

            Phone.Validations = validationRule.DeepClone();
            AddressStreet.Validations = validationRule.DeepClone();
            AddressNumber.Validations = validationRule.DeepClone();
            AddressPopulation.Validations = validationRule.DeepClone();
            AddressZipCode.Validations = validationRule.DeepClone();
            SignaturePointsBase64.Validations = validationRule.DeepClone();

            // Selection fields hold objects, so they use a not-null rule instead of the string
            // rule.
            SelectedBaseCI.Validations = new List<IValidationRule<BaseResponse>>()
            {
                new ObjectIsNotNullRule<BaseResponse> { ValidationMessage = _rulesMessage }
            };

            SelectedVestAndBadgeBaseDelivery.Validations = new List<IValidationRule<DeliveryOption>>()
            {
                new ObjectIsNotNullRule<DeliveryOption> { ValidationMessage = _rulesMessage }
            };
        }

        /// <summary>
        /// Country is taken from the stored mobile's prefix, overriding the contract country that
        /// Prepare set just before. The phone drops its first three characters, so "+34" followed
        /// by digits keeps only the digits.
        /// </summary>
        void FillOrderFieldsToEdit()
        {
            Country = SetCountryByPhoneCode();

            Phone.Value = ShoppingCartContainer?.UniformityContainer?.Mobile.Remove(0, 3);
            Comments = ShoppingCartContainer?.UniformityContainer?.Comments;
            AddressStreet.Value = ShoppingCartContainer?.UniformityContainer?.AddressStreet;
            AddressNumber.Value = ShoppingCartContainer?.UniformityContainer?.AddressNumber;
            AddressPopulation.Value = ShoppingCartContainer?.UniformityContainer?.AddressPopulation;
            AddressZipCode.Value = ShoppingCartContainer?.UniformityContainer?.AddressZipCode;
        }

        /// <summary>
        /// Takes the first three characters when the mobile has at least three, otherwise the whole
        /// value. For example, "+39…" gives "IT", while a null mobile or an unknown prefix matches
        /// no case and gives an empty string.
        /// </summary>
        string SetCountryByPhoneCode()
        {
            var mobile = ShoppingCartContainer?.UniformityContainer?.Mobile;

            switch (mobile?.Length >= 3 ? mobile.Substring(0, 3) : mobile)
            {
                case _phoneCodeES:
                    return _ES;
                case _phoneCodeIT:
                    return _IT;
                case _phoneCodeFR:
                    return _FR;
            }

            return string.Empty;
        }
    }
}
