/*
 * Backs the uniform shopping cart screen. Navigation hands it a ShoppingCartContainer through
 * Prepare, which must run before InitializeAsync because it creates the basket collection and the
 * paginator that the load uses. The first page load turns the container's products into list items
 * once, and every load rebuilds the price rows and the editing flags. The quantity and delete
 * commands change a product's quantity, adjust the container's running Points total and save the
 * container after each change. Closing either saves the basket or broadcasts a reset message,
 * depending on whether an existing order is being edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.MVVM;
using Gardaria.Employee.MVVM.IoC.Pagination;
using Gardaria.Employee.MVVM.IoC.Tasks;
using Gardaria.Employee.MVVM.Models.Collections;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Products;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity
{
    /// <summary>
    /// Implementing IMvxViewModel&lt;ShoppingCartContainer&gt; is what lets navigation pass the
    /// container into Prepare.
    /// </summary>
    public class UniformityShoppingCartViewModel : BaseStaffViewModel, IUniformityShoppingCartViewModel, IMvxViewModel<ShoppingCartContainer>
    {
        #region Reposistories
        protected readonly IManagementToken _managementToken;
        protected readonly IManagementUniformity _managementUniformity;
        protected readonly IMessagingCenterService _messaging;
        protected readonly IFileService<AttachmentFile> _fileService;
        #endregion

        #region Contructor
        /// <summary>
        /// The four services are resolved from the MvvmCross IoC container when the view model is
        /// constructed, and this is the only place the readonly fields are assigned.
        /// </summary>
        public UniformityShoppingCartViewModel()
        {
            _managementToken = Mvx.IoCProvider.Resolve<IManagementToken>();
            _managementUniformity = Mvx.IoCProvider.Resolve<IManagementUniformity>();
            _fileService = Mvx.IoCProvider.Resolve<IFileService<AttachmentFile>>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }
        #endregion

        #region Members
        /// <summary>
        /// Passed to the paginator as the page size, but LoadProductsPageAsync ignores it and
        /// returns every product in a single page.
        /// </summary>
        protected static readonly int _productsItemsPerPage = 9;
        private ShoppingCartContainer _shoppingCartContainer;
        private MvxObservableCollection<RatePaxPrice> _ratePaxPrice;
        private ObservableRangeCollection<ProductInBacketListItem> _productsInBasket;
        private bool _descriptionIsVisible;
        private bool _descriptionPointsIsVisible;
        /// <summary>
        /// Set on the first DoCloseAsync call so that the save and close happen only once per
        /// instance.
        /// </summary>
        protected bool _closed;
        private bool _showPullRefreshSpinner;

        public Paginator<ProductInBacketListItem> UniformityProductsPaginator { get; set; }

        public ShoppingCartContainer ShoppingCartContainer
        {
            get => _shoppingCartContainer;
            set => SetProperty(ref _shoppingCartContainer, value);
        }

        public MvxObservableCollection<RatePaxPrice> RatePaxPrices
        {
            get => _ratePaxPrice;
            set => SetProperty(ref _ratePaxPrice, value);
        }

        public ObservableRangeCollection<ProductInBacketListItem> ProductsInBasket
        {
            get => _productsInBasket;
            set => SetProperty(ref _productsInBasket, value);
        }

        public bool DescriptionIsVisible
        {
            get => _descriptionIsVisible;
            set => SetProperty(ref _descriptionIsVisible, value);
        }

        public bool DescriptionPointsIsVisible
        {
            get => _descriptionPointsIsVisible;
            set => SetProperty(ref _descriptionPointsIsVisible, value);
        }

        public bool ShowPullRefreshSpinner
        {
            get => _showPullRefreshSpinner;
            set => SetProperty(ref _showPullRefreshSpinner, value);
        }

        /// <summary>
        /// The lifted comparison makes this false when the container or its UniformityContainer is
        /// null, as well as when EndRequestPoints is zero or negative.
        /// </summary>
        public bool CanRequestOrder => ShoppingCartContainer?.UniformityContainer?.EndRequestPoints > 0;
        /// <summary>
        /// When ProductsInBasket is null, the lifted negation yields null and the fallback reports
        /// the basket as empty.
        /// </summary>
        public bool IsProductsEmpty => !ProductsInBasket?.Any() ?? true;
        public string EmptyMessage => AppResources.ShoppingCart_Products_Emty_Description;

        public string AvaliablePoints
        {
            get
            {
                // A null container interpolates as nothing, so the text degrades to just the "
                // ptos." suffix.
                return $"{ShoppingCartContainer?.UniformityContainer?.AvailablesPoints} ptos.";
            }
        }

        public string EndRequestPointsText
        {
            get
            {
                return $"{ShoppingCartContainer?.UniformityContainer?.EndRequestPoints} ptos.";
            }
        }

        public string EndRequestPoints
        {
            get
            {
                // The null-conditional chain short-circuits the ToString call as well, so a
                // missing container gives an empty string rather than a number, and unlike
                // EndRequestPointsText there is no suffix.
                return ShoppingCartContainer?.UniformityContainer?.EndRequestPoints.ToString() ?? string.Empty;
            }
        }

        public string Points
        {
            get
            {
                return $"{ShoppingCartContainer?.UniformityContainer?.Points} ptos.";
            }
        }

        /// <summary>
        /// Set only by LoadProductsPageAsync and raises no change notification. The command
        /// properties build a new command on every read, so their CanExecute checks see the current
        /// value.
        /// </summary>
        public bool IsFullEditable { get; set; }
        /// <summary>
        /// Stays true until the first page load computes it; while false, DoGoToProductDetail does
        /// nothing.
        /// </summary>
        public bool IsProductEditableEnabled { get; set; } = true;
        #endregion

        #region IMvxViewModel impl

        /// <summary>
        /// The basket starts empty here so that the first page load can AddRange into it.
        /// </summary>
        public void Prepare(ShoppingCartContainer shoppingCartContainer)
        {
            ShoppingCartContainer = shoppingCartContainer;

            ProductsInBasket = new ObservableRangeCollection<ProductInBacketListItem>();
            UniformityProductsPaginator = new Paginator<ProductInBacketListItem>(LoadProductsPageAsync, pageSize: _productsItemsPerPage);
            ShowPullRefreshSpinner = true;
        }

        public override Task InitializeAsync()
        {
            // Returns at once; the load runs inside an MvxNotifyTask, which records completion or
            // failure on LoadProductsTask instead of propagating it to the caller.
            LoadProductsTask = MvxNotifyTask.Create(async () => await TryLoadProducts(true));

            return Task.CompletedTask;
        }

        protected override async Task DoCloseAsync()
        {
            if (!_closed)
            {
                _closed = true;
                // With an order id being edited, the basket is not written back to storage; a
                // subscriber to this message is expected to reset the cart instead. Otherwise the
                // list items are unwrapped into the container's Products and saved.
                if (!string.IsNullOrEmpty(ShoppingCartContainer.UniformityContainer.OrderIdToEdit))
                {
                    _messaging.Send<string>("ResetShoppingCartContainer", "ResetShoppingCartContainer");
                }
                else
                {
                    ShoppingCartContainer.Products = ProductsInBasket.Select(x => x.ProductInBasket).ToList();
                    await _managementUniformity.SaveShoppingCartContainer(ShoppingCartContainer);

                }
                // The view closes on both paths, after any save has finished.
                await _navigationService.Close(this);

            }

        }
        #endregion

        /// <summary>
        /// Always requests page 1, which ends in LoadProductsPageAsync. The notifications are
        /// raised afterwards because items were added to the existing collection instance.
        /// showIsBusy decides whether TryRun shows the busy state.
        /// </summary>
        private async Task TryLoadProducts(bool showIsBusy)
        {
            await TryRun(async () =>
            {
                await UniformityProductsPaginator.LoadPage(1);
                ShowPullRefreshSpinner = false;
                RaisePropertiesChanged(nameof(ProductsInBasket), nameof(IsProductsEmpty));
            }, hasBusy: showIsBusy);
        }

        private int _productsCurrentPage = -1;

        /// <summary>
        /// pageNumber and pageSize are not used. isRefresh only matters on the first call, where it
        /// swaps in a fresh collection before adding items.
        /// </summary>
        private async Task<PageResult<ProductInBacketListItem>> LoadProductsPageAsync(int pageNumber, int pageSize, bool isRefresh)
        {
            PageResult<ProductInBacketListItem> pageResult = default;

            // The counter starts at -1, so only the first call builds items from
            // ShoppingCartContainer.Products. Any later call leaves the basket untouched and
            // returns a null page, while the price rows and flags below are still rebuilt.
            if (_productsCurrentPage < 0)
            {
                _productsCurrentPage++;
                var result = ShoppingCartContainer.Products;
                // The total count equals the number of products, so the paginator sees everything
                // in this one page.
                pageResult = new PageResult<ProductInBacketListItem>(result.Count, result.Select(x => new ProductInBacketListItem(x)).ToList());
                if (isRefresh)
                {
                    // Assigning through the setter raises PropertyChanged for the new collection
                    // instance.
                    ProductsInBasket = new ObservableRangeCollection<ProductInBacketListItem>();
                }

                ProductsInBasket.AddRange(pageResult.Items);
            }

            // One price row per basket item, holding the upper-cased name, the quantity as text
            // and the unit points. The quantity and delete commands find a row by comparing
            // Description to the upper-cased name and Price to Points formatted with "N2", so
            // those rows must keep matching what is built here.
            List<RatePaxPrice> listPrice = new List<RatePaxPrice>(ProductsInBasket.Count);
            foreach (var item in ProductsInBasket)
            {
                var histortyShoppingModel = new RatePaxPrice(item.ProductInBasket.Name.ToUpper(), item.ProductInBasket.Quantity.ToString(), item.ProductInBasket.Points);
                listPrice.Add(histortyShoppingModel);
            }

            RatePaxPrices = new MvxObservableCollection<RatePaxPrice>(listPrice);
            // Examples: a Created order gives true; PendingShipping gives true only when IsTCP is
            // set; any other status gives false. This flag gates the plus, minus and delete
            // commands.
            IsFullEditable = ShoppingCartContainer.UniformityContainer.OrderStatusToEdit == (int)OrderStatus.Created || (ShoppingCartContainer.UniformityContainer.OrderStatusToEdit == (int)OrderStatus.PendingShipping && ShoppingCartContainer.UniformityContainer.IsTCP);
            // False only for an InProgress order on a pilot container. For example, InProgress
            // with IsPilot false still allows editing.
            IsProductEditableEnabled = ShoppingCartContainer?.UniformityContainer.OrderStatusToEdit != (int)OrderStatus.InProgress || !ShoppingCartContainer.UniformityContainer.IsPilot;

            // The points description is shown only for a new cart, meaning one with no
            // OrderIdToEdit.
            DescriptionPointsIsVisible = string.IsNullOrEmpty(ShoppingCartContainer?.UniformityContainer.OrderIdToEdit);
            if (!IsProductEditableEnabled)
            {
                // Repeats on every page load while editing is disabled.
                _snackBarService.ShowSnack(AppResources.Uniformity_Order_CanEdit_Reminder_Message, duration: 12, typeFaceStyle: TypeFaceStyleEnum.Italic);
            }
            // On every call after the first, pageResult is still default, so a null page is
            // returned.
            return await Task.FromResult(pageResult);
        }

        #region Commands
        /// <summary>
        /// Each read builds a new command. All of them are blocked while IsBusy, and the quantity
        /// and delete commands also need IsFullEditable.
        /// </summary>
        public IMvxAsyncCommand<ProductInBacketListItem> CmdGoToProductDetail => new MvxAsyncCommand<ProductInBacketListItem>(DoGoToProductDetail, ProductInBasket => !IsBusy);
        public IMvxCommand<ProductInBacketListItem> CmdProductPlusQuantity => new MvxAsyncCommand<ProductInBacketListItem>(DoProductPlusQuantity, ProductInBasket => !IsBusy && IsFullEditable);
        public IMvxCommand<ProductInBacketListItem> CmdProductLessQuantity => new MvxAsyncCommand<ProductInBacketListItem>(DoProductLessQuantity, ProductInBasket => !IsBusy && IsFullEditable);
        public IMvxCommand<ProductInBacketListItem> CmdProductDeleted => new MvxAsyncCommand<ProductInBacketListItem>(DoProductDeleted, ProductInBasket => !IsBusy && IsFullEditable);
        public IMvxAsyncCommand<ProductInBacketListItem> CmdProductImagePreview => new MvxAsyncCommand<ProductInBacketListItem>(DoProductImagePreview, AttachmentFile => !IsBusy);
        public IMvxCommand CmdChangeDescriptionVisibility => new MvxCommand(() => DescriptionIsVisible = !DescriptionIsVisible);

        public MvxNotifyTask LoadProductsTask { get; set; }
        public IMvxAsyncCommand CmdGoToRequestOrder => new MvxAsyncCommand(DoGoToRequestOrder, () => !IsBusy);
        private async Task DoGoToProductDetail(ProductInBacketListItem productInBacketListItem)
        {
            if (!IsProductEditableEnabled)
                return;
            // Opens the product detail with the shared container and the item's id, size and
            // height, with the cart button hidden, and waits for a ProductDetailResult.
            var response = await _navigationService.Navigate<UniformityProductsDetailViewModel, ProductDetailContainer, ProductDetailResult>(
            new ProductDetailContainer()
            {
                ShoppingCartContainer = ShoppingCartContainer,
                Id = productInBacketListItem.ProductInBasket.Id,
                IsShoppingCartVisible = false,
                SelectedSize = productInBacketListItem?.ProductInBasket?.Size,
                SelectedHeight = productInBacketListItem?.ProductInBasket?.Height
            });

            // After an edit, the container is reloaded from storage by user id and container id.
            // The old item is replaced by the reloaded product with the same id and the size and
            // height returned by the detail screen. Add places the replacement at the end of the
            // list.
            if (response.IsProductEdited)
            {
                var containerResult = await _managementUniformity.GetShoppingCartContainerByUserId(User.StaffData.UserId, ShoppingCartContainer?.Id);
                ShoppingCartContainer = containerResult;
                ProductsInBasket.Remove(productInBacketListItem);
                ProductsInBasket.Add(ShoppingCartContainer.Products.Select(x => new ProductInBacketListItem(x)).FirstOrDefault(p => p.ProductInBasket.Id == productInBacketListItem.ProductInBasket.Id && p.ProductInBasket.Size == response.Size && p.ProductInBasket.Height == response.Height));

                RaisePropertiesChanged(nameof(ProductsInBasket), nameof(ShoppingCartContainer));
            }
        }

        private async Task DoProductPlusQuantity(ProductInBacketListItem productInBacketListItem)
        {
            // The price row index is looked up before the limit checks, and its Quantity is
            // updated alongside the item.
            var index = RatePaxPrices.ToList().FindIndex(x => x.Description == productInBacketListItem.ProductInBasket.Name.ToUpper()
                                                            && x.Price == productInBacketListItem.ProductInBasket.Points.ToString("N2"));

            // The per-unit limit is checked before the yearly limit. For example, with
            // MaxUnitsLimit 3 and a current quantity of 3, an alert is shown and nothing changes.
            if (productInBacketListItem.QuantityProduct >= productInBacketListItem.ProductInBasket.MaxUnitsLimit)
            {
                await _staffMessageService.ShowAlert(string.Format(AppResources.Uniformity_Product_Detail_AddToShoppingCart_Quantity_Message_Error, productInBacketListItem.ProductInBasket.MaxUnitsLimit));
                return;
            }

            if (productInBacketListItem.QuantityProduct >= productInBacketListItem.ProductInBasket.MaxUnitsPerYear)
            {
                await _staffMessageService.ShowAlert(string.Format(AppResources.Uniformity_Avalability_Max_Per_Year, productInBacketListItem.ProductInBasket.MaxUnitsPerYear));
                return;
            }

            productInBacketListItem.QuantityProduct += 1;
            RatePaxPrices[index].Quantity = productInBacketListItem.QuantityProduct.ToString();
            // Adds one unit's points to the running total. For example, with Points at 40 and a
            // 10-point product, the total becomes 50. The container is saved before the bound
            // texts are refreshed.
            ShoppingCartContainer.UniformityContainer.Points += productInBacketListItem.ProductInBasket.Points;
            await _managementUniformity.SaveShoppingCartContainer(ShoppingCartContainer);
            RaisePropertiesChanged(nameof(RatePaxPrices), nameof(Points), nameof(ProductsInBasket), nameof(EndRequestPointsText), nameof(EndRequestPoints));
        }

        private async Task DoProductLessQuantity(ProductInBacketListItem productInBacketListItem)
        {
            var index = RatePaxPrices.ToList().FindIndex(x => x.Description == productInBacketListItem.ProductInBasket.Name.ToUpper()
                                                            && x.Price == productInBacketListItem.ProductInBasket.Points.ToString("N2"));
            // Mirrors the plus command: one unit's points are subtracted. For example, a total of
            // 50 with a 10-point product becomes 40. This method applies no limit checks.
            productInBacketListItem.QuantityProduct -= 1;
            RatePaxPrices[index].Quantity = productInBacketListItem.QuantityProduct.ToString();
            ShoppingCartContainer.UniformityContainer.Points -= productInBacketListItem.ProductInBasket.Points;
            await _managementUniformity.SaveShoppingCartContainer(ShoppingCartContainer);

            RaisePropertiesChanged(nameof(RatePaxPrices), nameof(Points), nameof(ProductsInBasket), nameof(EndRequestPointsText), nameof(EndRequestPoints));
        }

        private async Task DoProductDeleted(ProductInBacketListItem productInBacketListItem)
        {
            // The row is found by the same upper-cased name and "N2" points match used by the
            // quantity commands.
            var itemDelete = RatePaxPrices.First(x => x.Description == productInBacketListItem.ProductInBasket.Name.ToUpper()
                                                    && x.Price == productInBacketListItem.ProductInBasket.Points.ToString("N2"));

            RatePaxPrices.Remove(itemDelete);
            ProductsInBasket.Remove(productInBacketListItem);

            // Removes the product's whole contribution, unit points times
            // ProductInBasket.Quantity. For example, 5 points times quantity 3 takes 15 off the
            // total.
            ShoppingCartContainer.UniformityContainer.Points -= productInBacketListItem.ProductInBasket.Points * productInBacketListItem.ProductInBasket.Quantity;
            await _managementUniformity.SaveShoppingCartContainer(ShoppingCartContainer);
            RaisePropertiesChanged(nameof(ProductsInBasket), nameof(RatePaxPrices), nameof(Points), nameof(IsProductsEmpty), nameof(EndRequestPointsText), nameof(EndRequestPoints));
        }

        private async Task DoGoToRequestOrder()
        {
            // The minimum-points check applies only to TCP containers and runs before the
            // negative-balance check. Both stop navigation with an alert.
            if (ShoppingCartContainer.UniformityContainer.IsInvalidMinPointsPerOrder && ShoppingCartContainer.UniformityContainer.IsTCP)
            {
                await _messageService.ShowAlert(string.Format(AppResources.Uniformity_MinPointsPerOrder_Error, ShoppingCartContainer.UniformityContainer.MinPointsPerOrder));
                return;
            }

            if (ShoppingCartContainer.UniformityContainer.EndRequestPoints < 0)
            {
                await _messageService.ShowAlert(string.Format(AppResources.Uniformity_NegativePointsOrder_Error, ShoppingCartContainer.UniformityContainer.MinPointsPerOrder));
                return;
            }
            // The basket is written back and saved before the broadcast, so any subscriber
            // reloading the cart sees the current products. The same container is then passed to
            // the order form.
            ShoppingCartContainer.Products = ProductsInBasket.Select(x => x.ProductInBasket).ToList();
            await _managementUniformity.SaveShoppingCartContainer(ShoppingCartContainer);
            _messaging.Send<string>("LoadShoppingCartContainer", "LoadShoppingCartContainer");
            await _navigationService.Navigate<UniformityRequestOrderFormViewModel, ShoppingCartContainer>(ShoppingCartContainer);
        }

        private async Task DoProductImagePreview(ProductInBacketListItem productInBacketListItem)
        {
            // Runs through TryRun with both flags false, then shows the item's attachment through
            // the file service.
            await TryRun(async () =>
            {
                await _fileService.ShowPhoto(productInBacketListItem.Attachment);
            }, false, false);
        }

        #endregion
    }
}
