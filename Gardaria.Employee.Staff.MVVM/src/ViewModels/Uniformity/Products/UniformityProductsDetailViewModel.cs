/*
 * Shows one uniform product's details, lets the user pick a size and a height, and either adds the
 * product to the shopping cart or writes a new size and height back to an existing cart entry.
 * Navigation supplies a ProductDetailContainer through Prepare, and Init may set the product id.
 * InitializeAsync then starts two background loads: one for the product with its sizes, category,
 * images and heights, and one for the cart container. The current choice is held in the IsSelected
 * flags of the Sizes and Heights items, which the add, close and selection handlers read back.
 * Adding saves the cart and marks the ProductDetailResult, and closing uses that mark to decide
 * whether to save an edit.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity;
using Gardaria.Employee.Staff.MVVM.Models.Generics;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Products
{
    /// <summary>
    /// An MvvmCross view model that receives a ProductDetailContainer when navigated to and hands a
    /// ProductDetailResult back through Close. ShoppingCartContainer, IsBusy, TryRun and the
    /// _managementUniformity, _navigationService and message services are not declared here, so
    /// they come from UniformityMainViewModel.
    /// </summary>
    public class UniformityProductsDetailViewModel : UniformityMainViewModel, IUniformityProductsDetailViewModel, IMvxViewModel<ProductDetailContainer, ProductDetailResult>
    {

        #region Services Injected
        protected readonly IFileService<AttachmentFile> _fileService;
        protected readonly IMessagingCenterService _messaging;
        #endregion

        #region Fields
        /// <summary>
        /// Set on the first DoCloseAsync, so any later close request skips the save and the Close
        /// call.
        /// </summary>
        protected bool _closed;
        /// <summary>
        /// Starts as an empty container so Init has somewhere to store an id. Prepare then replaces
        /// it entirely, so an Id written before Prepare does not carry over.
        /// </summary>
        private ProductDetailContainer _inputParameter;
        private ProductListItem _productListItem;
        private CategoryResponse _category;
        private MvxObservableCollection<AttachmentFile> _washingInstructionsImages;
        private MvxObservableCollection<SizeListItem> _sizeListItems;
        private MvxObservableCollection<HeightListItem> _heightListItem;
        private MvxObservableCollection<AttachmentFile> _productsImages;
        private HeightListItem _selectedHeight;
        private SizeListItem _selectedSize;
        private bool _descriptionIsVisible;
        #endregion

        /// <summary>
        /// Filled over the screen's lifetime: the add path sets IsProductAdded, and the close path
        /// sets IsProductEdited, Size and Height. It is returned to the caller on close.
        /// </summary>
        private readonly ProductDetailResult _productDetailResult = new ProductDetailResult();
        #region Properties
        public ProductListItem ProductListItem
        {
            get => _productListItem;
            set => SetProperty(ref _productListItem, value);
        }

        public CategoryResponse Category
        {
            get => _category;
            set => SetProperty(ref _category, value);
        }

        public MvxObservableCollection<AttachmentFile> WashingInstructionsImages
        {
            get => _washingInstructionsImages;
            set => SetProperty(ref _washingInstructionsImages, value);
        }

        public MvxObservableCollection<SizeListItem> Sizes
        {
            get => _sizeListItems;
            set => SetProperty(ref _sizeListItems, value);
        }

        public MvxObservableCollection<HeightListItem> Heights
        {
            get => _heightListItem;
            set => SetProperty(ref _heightListItem, value);
        }

        public MvxObservableCollection<AttachmentFile> ProductsImages
        {
            get => _productsImages;
            set => SetProperty(ref _productsImages, value);
        }

        public HeightListItem SelectedHeight
        {
            get => _selectedHeight;
            set => SetProperty(ref _selectedHeight, value);
        }

        public SizeListItem SelectedSize
        {
            get => _selectedSize;
            set => SetProperty(ref _selectedSize, value);
        }

        public bool DescriptionIsVisible
        {
            get => _descriptionIsVisible;
            set => SetProperty(ref _descriptionIsVisible, value);
        }

        /// <summary>
        /// Sizes?.Count is null while Sizes is unset, and null == 0 is false. So this is true only
        /// after loading produced an empty list.
        /// </summary>
        public bool IsSizesEmpty => Sizes?.Count == 0;

        /// <summary>
        /// Heights stays null for products without heights, so this is false both before loading
        /// and for such products. It is true only for a non-null empty list.
        /// </summary>
        public bool IsHeightsEmpty => Heights?.Count == 0;

        /// <summary>
        /// Falls back to "-" when the product or its reference number is missing, e.g. while
        /// loading.
        /// </summary>
        public string RefNumber => $"{AppResources.Uniformity_Orders_Ref_Number} {ProductListItem?.Product?.ReferenceNumber ?? "-"}";

        public string Description => ProductListItem?.Product?.Description ?? string.Empty;

        public string Points => ProductListItem?.Points ?? string.Empty;

        public string ProductName => ProductListItem?.Name ?? string.Empty;

        /// <summary>
        /// Reads the navigation input. The close path treats a hidden cart button as editing an
        /// existing cart line rather than adding one.
        /// </summary>
        public bool IsShoppingCartVisible => _inputParameter?.IsShoppingCartVisible ?? false;

        /// <summary>
        /// Null-propagation turns a missing product or height list into false.
        /// </summary>
        public bool IsHeightsVisible => ProductListItem?.Product?.HeightsInCms?.Any() ?? false;
        #endregion

        #region Commands
        /// <summary>
        /// Each read builds a new command. Its CanExecute only blocks input while IsBusy.
        /// </summary>
        public IMvxCommand<SizeListItem> CmdSizeItemSelected => new MvxCommand<SizeListItem>(DoSizesItemSelected, SizeListItem => !IsBusy);

        /// <summary>
        /// Height picks are also refused when the product has no heights.
        /// </summary>
        public IMvxCommand<HeightListItem> CmdHeightItemSelected => new MvxCommand<HeightListItem>(DoHeightItemSelected, HeightListItem => !IsBusy && IsHeightsVisible);

        public IMvxCommand CmdChangeDescriptionVisibility => new MvxCommand(() => DescriptionIsVisible = !DescriptionIsVisible);

        public IMvxAsyncCommand CmdAddProductToShoopingCart => new MvxAsyncCommand(DoAddProductToShoopingCart, () => !IsBusy);

        public IMvxAsyncCommand<AttachmentFile> CmdProductImagePreview => new MvxAsyncCommand<AttachmentFile>(DoProductImagePreview, AttachmentFile => !IsBusy);

        public IMvxAsyncCommand CmdProductSizeGuidePreview => new MvxAsyncCommand(DoProductSizeGuidePreview, () => !IsBusy);
        #endregion

        #region NotifyTasks Extras
        /// <summary>
        /// Lets the view bind to the running, faulted or completed state of the product load
        /// started in InitializeAsync.
        /// </summary>
        public MvxNotifyTask LoadProductByIdTask
        {
            get;
            private set;
        }

        public MvxNotifyTask LoadShoppingCartContainerTask
        {
            get;
            private set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Services come from the MvvmCross IoC container rather than constructor parameters.
        /// </summary>
        public UniformityProductsDetailViewModel()
        {
            _fileService = Mvx.IoCProvider.Resolve<IFileService<AttachmentFile>>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            _inputParameter = new ProductDetailContainer();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Takes the caller's cart container before anything loads. IsShoppingCartVisible is raised
        /// by hand because it is computed from _inputParameter and has no setter.
        /// </summary>
        public void Prepare(ProductDetailContainer detailContainer)
        {
            ShoppingCartContainer = detailContainer.ShoppingCartContainer;
            _inputParameter = detailContainer;
            RaisePropertiesChanged(nameof(IsShoppingCartVisible));
        }

        /// <summary>
        /// The stored id is later parsed with Guid.Parse, so it must be a valid GUID string or the
        /// product load fails.
        /// </summary>
        public void Init(string id)
        {
            _inputParameter.Id = id;
        }

        /// <summary>
        /// Neither load is awaited, so this returns at once. Each MvxNotifyTask observes its own
        /// task, and the view reacts to completion through property notifications.
        /// </summary>
        public override Task InitializeAsync()
        {
            LoadProductByIdTask = MvxNotifyTask.Create(TryLoadProductById);
            LoadShoppingCartContainerTask = MvxNotifyTask.Create(TryLoadShoppingCartContainer);
            return Task.CompletedTask;
        }
        #endregion
        /// <summary>
        /// Checks whether the cart already holds this product with the currently selected size, and
        /// separately with the selected height. Example: the cart holds {id X, size "M"}, and the
        /// user switches to "L" with the cart button hidden. Then isAnSizeType is false, so the
        /// matching line is updated to "L" and the cart is saved before the screen closes with the
        /// result.
        /// </summary>
        protected override async Task DoCloseAsync()
        {
            if (!_closed)
            {
                _closed = true;
                // When Sizes is null, the selected size evaluates to null, so this matches cart
                // entries whose Size is null.
                var isAnSizeType = ShoppingCartContainer
                    .Products
                    .Any(p => p.Id == ProductListItem?.Product.Id &&
                    p.Size == Sizes?.Where(s => s.IsSelected).Select(x => x.Size).FirstOrDefault());
                var isAnCategoryProductHeight = ShoppingCartContainer
                    .Products
                    .Any(p => p.Id == ProductListItem?.Product.Id &&
                    p.Height == Heights?.Where(s => s.IsSelected).Select(x => x.Height).FirstOrDefault());

                if (!_productDetailResult.IsProductAdded && ProductListItem != null)
                {
                    // Saves only when the selected size, or the selected height when heights
                    // exist, matches no cart entry with this product id, and nothing was added
                    // from this screen; a product that never loaded has nothing to write back.
                    if (!isAnSizeType || (Heights != null && !isAnCategoryProductHeight))
                    {
                        // With the cart button shown, closing saves nothing. Changes reach the
                        // cart only through the add command.
                        if (!IsShoppingCartVisible)
                        {
                            _productDetailResult.IsProductEdited = true;
                            _productDetailResult.Size = Sizes?.Where(s => s.IsSelected).Select(x => x.Size).FirstOrDefault();
                            // Height falls back to an empty string rather than null, which is the
                            // same value the add path stores for products without heights.
                            _productDetailResult.Height = Heights?.Where(h => h.IsSelected).Select(x => x.Height).FirstOrDefault() ?? string.Empty;

                            // Updates the cart entry this screen was opened for (its product id,
                            // size and height); if none exists the cart is still saved unchanged
                            // and reload is still broadcast.
                            var actualProduct = ShoppingCartContainer.Products.FindIndex(p => p.Id == ProductListItem.Product.Id && p.Size == _inputParameter.SelectedSize && p.Height == _inputParameter.SelectedHeight);

                            // FindIndex returns -1 when no line matches, which skips the update.
                            if(actualProduct >= 0)
                            {
                                ShoppingCartContainer.Products[actualProduct].Size = _productDetailResult.Size;
                                ShoppingCartContainer.Products[actualProduct].Height = _productDetailResult.Height;
                            }

                            // Saving first means listeners of the broadcast reload the updated
                            // cart rather than the old one.
                            await _managementUniformity.SaveShoppingCartContainer(ShoppingCartContainer);
                            _messaging.Send("LoadShoppingCartContainer", "LoadShoppingCartContainer");
                        }
                    }
                }
                // Runs whether or not anything was saved, so the caller always receives
                // _productDetailResult.
                await _navigationService.Close(this, _productDetailResult);
            }
        }

        /// <summary>
        /// The product must load first, because sizes, the category id, images and heights are all
        /// read from it. Sizes are built before the category request, so they are ready sooner. The
        /// category id is parsed as a GUID.
        /// </summary>
        private async Task TryLoadProductById()
        {
            await TryRun(async () =>
            {
                var getProductsResponse = await _managementUniformity.GetProductById(System.Guid.Parse(_inputParameter.Id));
                ProductListItem = new ProductListItem(_uniformityConverter.GetUniformityProductFromDto(getProductsResponse));
                GetProductSizes();
                
                Category = await _managementUniformity.GetCategoryById(System.Guid.Parse(ProductListItem.Product.CategoryId));
                SetProductImages();
                GetProductHeights();
                SetWashingInstructionsImages();

                // The caller's limit replaces the product's own. The add path compares line
                // quantities against it, with 0 meaning no cap.
                ProductListItem.Product.MaxUnitsLimit = _inputParameter.MaxUnitsLimit;

                // These properties are computed from ProductListItem and have no setters, so the
                // view only refreshes them through this explicit notification.
                RaisePropertiesChanged(nameof(RefNumber), nameof(Description), nameof(Points),
                    nameof(IsSizesEmpty), nameof(IsHeightsEmpty), nameof(ProductName), nameof(IsHeightsVisible));
            }, false, true);
        }

        /// <summary>
        /// Base64 sources become ByteArray and Url sources become RemoteUrl. Any other media type
        /// gets neither. Each name is the title plus Constants.DefaultImageExt.
        /// </summary>
        private void SetWashingInstructionsImages()
        {
            var result =
                ProductListItem?
                .Product?
                .WashingInstructionsImages?
                .Select(i => new AttachmentFile()
            {
                MediaType = i.MediaType,
                ByteArray = i.MediaType == Entities.Enums.MediaType.Base64 ? System.Convert.FromBase64String(i.Source) : null,
                RemoteUrl = i.MediaType == Entities.Enums.MediaType.Url ? i.Source : string.Empty,
                Name = $"{i.Title}.{Constants.DefaultImageExt}"
            });
            WashingInstructionsImages = new MvxObservableCollection<AttachmentFile>(result);
        }

        /// <summary>
        /// Follows the same mapping as SetWashingInstructionsImages, except that Image-typed
        /// entries are also decoded into bytes.
        /// </summary>
        private void SetProductImages()
        {
            var result =
                ProductListItem?
                .Product?
                .Images?
                .Select(i => new AttachmentFile()
            {
                MediaType = i.MediaType,
                // A picture typed Image carries its Base64 text too, as the converter reads the product's own.
                ByteArray = i.MediaType == Entities.Enums.MediaType.Base64 || i.MediaType == Entities.Enums.MediaType.Image ? System.Convert.FromBase64String(i.Source) : null,
                RemoteUrl = i.MediaType == Entities.Enums.MediaType.Url ? i.Source : string.Empty,
                Name = $"{i.Title}.{Constants.DefaultImageExt}"
            });
            ProductsImages = new MvxObservableCollection<AttachmentFile>(result);
        }

        /// <summary>
        /// Heights is assigned only when the product has at least one height, and stays null
        /// otherwise. The close and add paths read that null as "no heights". Each height becomes a
        /// string through ToString, so the caller's SelectedHeight must match that text. Example:
        /// the number 170 becomes "170". Without a preset height, the first one is preselected.
        /// </summary>
        private void GetProductHeights()
        {
            if (ProductListItem?.Product?.HeightsInCms is not null && ProductListItem.Product.HeightsInCms.Count > 0)
            {
                var heights = ProductListItem.Product.HeightsInCms.Select(x => new HeightListItem(x.ToString()))
                                                                  .ToList();

                if (!string.IsNullOrEmpty(_inputParameter.SelectedHeight))
                {
                    var index = heights.FindIndex(s => s.Height == _inputParameter.SelectedHeight);
                    heights[index].IsSelected = true;
                }
                else
                {
                    heights[0].IsSelected = true;
                }

                Heights = new MvxObservableCollection<HeightListItem>(heights);
                SelectedHeight = heights.FirstOrDefault(s => s.IsSelected);
            }
        }

        /// <summary>
        /// Unlike heights, Sizes is always assigned, possibly as an empty list, which is what
        /// IsSizesEmpty detects. Example: sizes ["S","M","L"] with preset "M" marks index 1; with
        /// no preset, "S" is selected.
        /// </summary>
        private void GetProductSizes()
        {
            var sizes = ProductListItem.Product.Sizes
                                               .Select(s => new SizeListItem(s))
                                               .ToList();

            if (sizes.Count > 0)
            {
                if (!string.IsNullOrEmpty(_inputParameter.SelectedSize))
                {
                    var index = sizes.FindIndex(s => s.Size == _inputParameter.SelectedSize);
                    sizes[index].IsSelected = true;
                }
                else
                {
                    sizes[0].IsSelected = true;
                }
            }

            Sizes = new MvxObservableCollection<SizeListItem>(sizes);
            // SelectedSize and SelectedHeight are assigned only here. Later picks change the
            // IsSelected flags, which the add and close paths read.
            SelectedSize = sizes.FirstOrDefault(s => s.IsSelected);
        }

        /// <summary>
        /// Opens the size guide with the cart's UniformityContainer.
        /// </summary>
        private async Task DoProductSizeGuidePreview()
        {
            await _navigationService.Navigate<UniformitySizeGuideViewModel, UniformityContainer>(ShoppingCartContainer.UniformityContainer);
        }

        /// <summary>
        /// Refuses an unavailable product, reporting MaxUnitsPerYear. A product with no sizes can
        /// still be added if it has heights.
        /// </summary>
        private async Task DoAddProductToShoopingCart()
        {
            if (!ProductListItem.Product.Available)
            {
                await _staffMessageService.ShowAlert(string.Format(AppResources.Uniformity_Avalability_Max_Per_Year, ProductListItem.Product.MaxUnitsPerYear));
                return;
            }
            if (IsSizesEmpty)
            {
                if (Heights == null || IsHeightsEmpty)
                {
                    await _staffMessageService.ShowAlert(AppResources.Uniformity_Product_Detail_AddToShoppingCart_Error_Message);
                    return;
                }
            }
            var isAnSizeType = ShoppingCartContainer
                        .Products
                        .Any(p => p.Id == ProductListItem.Product.Id &&
                        p.Size == Sizes?.Where(s => s.IsSelected).Select(x => x.Size).FirstOrDefault());
            // The size comparison is repeated here, so this flag is true only when a single entry
            // matches id, size and height together.
            var isAnCategoryProductHeight = ShoppingCartContainer
                .Products
                .Any(p => p.Id == ProductListItem.Product.Id &&
                p.Size == Sizes?.Where(s => s.IsSelected).Select(x => x.Size).FirstOrDefault() &&
                p.Height == Heights?.Where(s => s.IsSelected).Select(x => x.Height).FirstOrDefault());


            // A product counts as already in the cart only when one entry matches both its size
            // and, if heights exist, its height; otherwise a separate cart entry is made.
            if (isAnSizeType && (Heights == null || isAnCategoryProductHeight))
            {
                // Uses the same predicate as the condition above, so a matching line exists and
                // the index is not -1.
                var index = ShoppingCartContainer.Products.FindIndex(p => p.Id == ProductListItem.Product.Id &&
                    p.Size == Sizes?.Where(s => s.IsSelected).Select(x => x.Size).FirstOrDefault() &&
                    (Heights == null || p.Height == Heights.Where(s => s.IsSelected).Select(x => x.Height).FirstOrDefault()));
                var quantity = ShoppingCartContainer.Products[index].Quantity;
                // Example: with MaxUnitsLimit 3 and an existing quantity of 3, an alert is shown
                // and nothing changes. With MaxUnitsLimit 0 the check is skipped, so the quantity
                // can grow without a cap.
                if (quantity >= ProductListItem?.Product?.MaxUnitsLimit && ProductListItem?.Product?.MaxUnitsLimit != 0)
                {
                    await _staffMessageService.ShowAlert(string.Format(AppResources.Uniformity_Product_Detail_AddToShoppingCart_Quantity_Message_Error, ProductListItem.Product.MaxUnitsLimit));
                    return;
                }

                ShoppingCartContainer.Products[index].Quantity++;
                _snackBarService.ShowSnack(AppResources.Uniformity_Product_Detail_AddToShoppingCart_Quantity_Message);
            }
            else
            {
                // A new line copies the product's fields and starts at quantity 1. Height is an
                // empty string when the product has no heights.
                var product = new ProductInBasket()
                {
                    Id = ProductListItem.Product.Id,
                    Name = ProductListItem.Product.Name,
                    Points = ProductListItem.Product.Points,
                    ReferenceNumber = ProductListItem.Product.ReferenceNumber,
                    Available = ProductListItem.Product.Available,
                    MaxUnitsPerYear = ProductListItem.Product.MaxUnitsPerYear,
                    Size = Sizes?.Where(s => s.IsSelected).Select(x => x.Size).FirstOrDefault(),
                    MaxUnitsLimit = ProductListItem.Product.MaxUnitsLimit,
                    Quantity = 1,
                    Image = ProductListItem.Image,
                    Height = Heights?.Where(h => h.IsSelected).Select(x => x.Height).FirstOrDefault() ?? string.Empty
                };
                ShoppingCartContainer.Products.Add(product);
                _snackBarService.ShowSnack(AppResources.Uniformity_Product_Detail_AddToShoppingCart_Message);
            }

            // Both branches add one unit, so the product's points are added once. Setting
            // IsProductAdded makes the close path skip its edit save.
            _productDetailResult.IsProductAdded = true;
            ShoppingCartContainer.UniformityContainer.Points += ProductListItem.Product.Points;
            await _managementUniformity.SaveShoppingCartContainer(ShoppingCartContainer);
            _messaging.Send("LoadShoppingCartContainer", "LoadShoppingCartContainer");
            // Raised by hand so the badge reflects the changed cart.
            RaisePropertiesChanged(nameof(ShoppingCartBadge));
        }

        /// <summary>
        /// Keeps exactly one size selected by clearing the current one before flagging the tapped
        /// item. If the tapped item is already selected, it is simply flagged again. Notifying on
        /// Sizes makes the bound list refresh the item states.
        /// </summary>
        private void DoSizesItemSelected(SizeListItem sizeListItem)
        {
            if (!sizeListItem.IsSelected)
            {
                var index = Sizes.ToList().FindIndex(s => s.IsSelected);
                Sizes[index].IsSelected = false;
            }
            var newIndex = Sizes.IndexOf(sizeListItem);
            Sizes[newIndex].IsSelected = true;
            RaisePropertiesChanged(nameof(Sizes));
        }

        /// <summary>
        /// Uses the same single-selection rule as DoSizesItemSelected, applied to Heights. Its
        /// command only runs when heights exist.
        /// </summary>
        private void DoHeightItemSelected(HeightListItem heightListItem)
        {
            if (!heightListItem.IsSelected)
            {
                var index = Heights.ToList().FindIndex(s => s.IsSelected);
                Heights[index].IsSelected = false;
            }
            var newIndex = Heights.IndexOf(heightListItem);
            Heights[newIndex].IsSelected = true;
            RaisePropertiesChanged(nameof(Heights));
        }

        /// <summary>
        /// Hands the tapped image to the file service for display, wrapped in the base class's
        /// TryRun.
        /// </summary>
        private async Task DoProductImagePreview(AttachmentFile attachmentFile)
        {
            await TryRun(async () =>
            {
                await _fileService.ShowPhoto(attachmentFile);
            }, false, false);
        }
    }
}
