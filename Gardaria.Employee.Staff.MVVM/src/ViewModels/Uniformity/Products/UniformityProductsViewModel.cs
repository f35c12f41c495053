/*
 * Backs a paged, category-filtered product catalogue for uniform requests, along with the points
 * left and the cart badge. Prepare stores the cart container and creates the empty Products list
 * and a paginator built with LoadProductsPageAsync as its loader. InitializeAsync then starts the
 * category load and the first product page as separate notify tasks. The paginator loader and
 * GetOrdersPageFromServer, which next-page fetches use, share the _productsCurrentPage and
 * _productsTotalPages counters, and both add to Products. Pull-to-refresh and category changes
 * reset those counters, clear the list and reload from the first page, rebuilding the filter from
 * the selected categories each time.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.MVVM.Models.Collections;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.Services.Helpers;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;
using Gardaria.Employee.MVVM.IoC.Pagination;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Products
{
	public class UniformityProductsViewModel : UniformityMainViewModel, IUniformityProductsViewModel, IMvxViewModel<ShoppingCartContainer>
	{
		// -1 significa que no se ha cargado nada
		private int _productsCurrentPage = -1;
		private const string _defaultFilter = "Name";
		private int _productsTotalPages;
		/// <summary>
		/// Page size sent in every products request; the paginator is built with the same value.
		/// </summary>
		protected static readonly int _productsItemsPerPage = 9;

		private MvxObservableCollection<CategoryListItem> _categories;
		private ObservableRangeCollection<ProductListItem> _products;
		private bool _showFooterSpinner;
		private bool _showPullRefreshSpinner;
		private string _selectedItemId;

		public MvxObservableCollection<CategoryListItem> Categories
		{
			get => this._categories;
			set => this.SetProperty(ref this._categories, value);
		}

		public ObservableRangeCollection<ProductListItem> Products
		{
			get => this._products;
			set => this.SetProperty(ref this._products, value);
		}

		public bool ShowFooterSpinner
		{
			get => this._showFooterSpinner;
			set => this.SetProperty(ref this._showFooterSpinner, value);
		}

		public bool ShowPullRefreshSpinner
		{
			get => this._showPullRefreshSpinner;
			set => this.SetProperty(ref this._showPullRefreshSpinner, value);
		}
		public string SelectedItemId
		{
			get => this._selectedItemId;
			set => this.SetProperty(ref this._selectedItemId, value);
		}

		public Paginator<ProductListItem> UniformityProductsPaginator { get; set; }

		/// <summary>
		/// True when the list is null or has no items; the load paths raise it after each fetch.
		/// </summary>
		public bool IsProductsEmpty { get => this._products?.Any() != true; }

		/// <summary>
		/// Picks one of two resource messages depending on whether any product is loaded.
		/// </summary>
		public string EmptyMessage => IsProductsEmpty ? AppResources.Products_Emty_Description : AppResources.Products_No_Filtered_Result;

		/// <summary>
		/// With no container the interpolation leaves the points blank, giving the label followed
		/// by an empty value and "ptos.".
		/// </summary>
		public string FormattedAvailabilityPoints => $"{AppResources.Products_Available_Points_Label}: {ShoppingCartContainer?.UniformityContainer?.EndRequestPoints} ptos.";

		/// <summary>
		/// The null-conditional chain yields null when either container is missing, so the binding
		/// gets an empty string instead.
		/// </summary>
		public string AvailabilityPoints => ShoppingCartContainer?.UniformityContainer?.EndRequestPoints.ToString() ?? string.Empty;

		/// <summary>
		/// Commands are built anew on each property read; these two report that they cannot execute
		/// while IsBusy is set.
		/// </summary>
		public IMvxAsyncCommand<ProductListItem> CmdGoToProductDetail
			=> new MvxAsyncCommand<ProductListItem>(GoToProductDetail, _ => !IsBusy);
		public IMvxAsyncCommand<CategoryListItem> CmdCategorySelected
			=> new MvxAsyncCommand<CategoryListItem>(DoCategorySelected, _ => !IsBusy);

		public IMvxAsyncCommand CmdPullToRefresh
			=> new MvxAsyncCommand(async () => await DoPullToRefresh());

		public IMvxAsyncCommand CmdFetchNextPage
			=> new MvxAsyncCommand(async () => await DoLoadNextPage());

		public IMvxAsyncCommand CmdPullToRefreshV2
			=> new MvxAsyncCommand(async () => await DoLoadNextPage());


		public MvxNotifyTask LoadProductsTask { get; set; }
		public MvxNotifyTask LoadCategoriesTask { get; set; }
		/// <summary>
		/// MvvmCross runs Prepare before InitializeAsync, so Products and the paginator exist
		/// before any load starts.
		/// </summary>
		public void Prepare(ShoppingCartContainer parameter)
		{
			ShoppingCartContainer = parameter;


			Products = new ObservableRangeCollection<ProductListItem>();

			UniformityProductsPaginator = new Paginator<ProductListItem>(LoadProductsPageAsync, null, _productsItemsPerPage);

			// Inicialmente se muestra el spiner
			ShowPullRefreshSpinner = true;
		}

		public override Task InitializeAsync()
		{
			LoadCategoriesTask = MvxNotifyTask.Create(TryLoadCategories);
			// Categories and products load independently; if the first product request runs before
			// categories arrive, GetProductsParams sends no category filter.
			LoadProductsTask = MvxNotifyTask.Create(async () => await TryLoadProductsV2(true));

			// Force repaint toolbar shopping cart & availability points
			RaisePropertiesChanged(new[] { nameof(FormattedAvailabilityPoints), nameof(AvailabilityPoints), nameof(ShoppingCartBadge) });
			return Task.CompletedTask;
		}

		public override void ViewAppearing()
		{
			base.ViewAppearing();
			// Raised on each appearance so points spent on a detail page show when returning here.
			RaisePropertiesChanged(new[] { nameof(FormattedAvailabilityPoints), nameof(AvailabilityPoints) });
		}
		
		#region Helpers

		private async Task TryLoadCategories()
		{
			await TryRun(async () =>
			{
				// This entry uses an empty Guid and is placed first and selected.
				// DoCategorySelected relies on it sitting at index 0, and GetProductsParams never
				// sends its id.
				var loadAllCategory = new CategoryResponse() { Id = Guid.Empty, Name = AppResources.Products_All_Category_Label};
				var categories = new List<CategoryListItem>()
				{
					new CategoryListItem(loadAllCategory){ IsSelected = true},
				};
				categories.AddRange((await _managementUniformity.GetCategories()).Select(x => new CategoryListItem(x)).ToList());
				Categories = new MvxObservableCollection<CategoryListItem>(categories);
			}, false, false);
		}

		private async Task TryLoadProducts(bool showIsBusy)
		{
			await TryRun(async () =>
			{
				await GetOrdersPageFromServer();
				ShowPullRefreshSpinner = false;
				RaisePropertiesChanged(new[] { nameof(Products), nameof(IsProductsEmpty) });
			}, hasBusy: showIsBusy);
		}

		private async Task GetOrdersPageFromServer()
		{
			// Page index starts at -1 and is bumped after the request succeeds, so the first
			// request asks for page 0; once the index passes the reported total no more requests
			// are sent.
			if (_productsCurrentPage <= _productsTotalPages)
			{
				var request = GetProductsParams();
				request.PageIndex = _productsCurrentPage + 1;
				var productsResponse = await _managementUniformity.GetProducts(request);
				_productsCurrentPage++;
				var items = productsResponse.CurrentPage.Select(x => new ProductListItem(_uniformityConverter.GetUniformityProductsFromDto(x)));

				// An empty list is replaced by a new collection instead of being filled, so the
				// bound Products property gets a new instance; later pages are appended with
				// AddRange.
				if (!Products.Any())
				{
					Products = new ObservableRangeCollection<ProductListItem>(items);
				}
				else
				{
					Products.AddRange(items);
				}

				// Stored after each response, so the guard above compares against the most
				// recently reported total.
				_productsTotalPages = productsResponse.TotalPages;
			}

			RaisePropertiesChanged(new[] { nameof(Products) });
		}

		private async Task DoPullToRefresh()
		{
			// Resetting to -1 and 0 makes the page guard pass again, and the next request asks for
			// page index 0.
			_productsCurrentPage = -1;
			_productsTotalPages = 0;
			Products.Clear();
			ShowPullRefreshSpinner = true;
			await TryLoadProductsV2(true);
		}

		private async Task GoToProductDetail(ProductListItem productSelected)
		{
			SelectedItemId = productSelected.Product.Id;
			var result = await _navigationService.Navigate<UniformityProductsDetailViewModel, ProductDetailContainer, ProductDetailResult>(new ProductDetailContainer
			{
				ShoppingCartContainer = ShoppingCartContainer,
				Id = productSelected.Product.Id,
				IsShoppingCartVisible = true,
				MaxUnitsLimit = productSelected.Product.MaxUnitsLimit
			});

			// Points and badge are refreshed only when the detail page reports that a product was
			// added.
			if (result.IsProductAdded)
			{
				RaisePropertiesChanged(new[] { nameof(FormattedAvailabilityPoints), nameof(AvailabilityPoints), nameof(ShoppingCartBadge) });
			}
		}

		private async Task DoCategorySelected(CategoryListItem categorySelected)
		{
			// Tapping the already selected All entry does nothing and triggers no reload.
			if (categorySelected.IsSelected && categorySelected.Category.Id.Equals(Guid.Empty))
				return;
			
			var indexPosition = Categories.IndexOf(categorySelected);
			// There are three cases. A selected specific category is unselected. An unselected
			// specific category is selected and All is unselected. An unselected All becomes the
			// only selection. Example: with All selected, tapping category A leaves only A
			// selected; tapping A again leaves nothing selected, which GetProductsParams sends as
			// no filter.
			if(categorySelected.IsSelected && !categorySelected.Category.Id.Equals(Guid.Empty)) 
				Categories[indexPosition].IsSelected = false;
			else if (!categorySelected.IsSelected && !categorySelected.Category.Id.Equals(Guid.Empty))
			{
				Categories[0].IsSelected = false;
				Categories[indexPosition].IsSelected = true;
			}
			else if (!categorySelected.IsSelected)
			{
				Categories.ForEach(x => x.IsSelected = false);
				Categories[0].IsSelected = true;
			}
			// Every handled tap reloads from the first page with the new selection.
			await DoPullToRefresh();
			RaisePropertiesChanged(new[] { nameof(Categories) });
		}

		private async Task DoLoadNextPage()
		{
			// Next pages show only the footer spinner; TryLoadProducts runs without the busy
			// state.
			ShowFooterSpinner = true;
			await TryLoadProducts(false);
			ShowFooterSpinner = false;
		}

		private ProductsFilterRequest GetProductsParams()
		{
			// Collects the ids of selected categories other than All. An empty list becomes null,
			// so with nothing or only All selected the request carries no category filter. The
			// PageIndex set here is overwritten by both callers.
			var categories = Categories?.Where(x => x.IsSelected && !x.Category.Id.Equals(Guid.Empty)).Select(x => x.Category.Id).ToList();
			return new ProductsFilterRequest
			{
				Rank = ShoppingCartContainer.UniformityContainer?.Range,
				Gender = ShoppingCartContainer.UniformityContainer?.Gender,
				Categories = categories?.Count != 0 ? categories : null,
				PageIndex = _productsCurrentPage,
				PageSize = _productsItemsPerPage,
				SortBy = _defaultFilter,
				SortDirection = Enumerations.SortDirection.ASC
			};
		}

		/// <summary>
		/// The paginator's loader. It ignores pageNumber and pageSize and follows the view model's
		/// own page counter; once the counter passes the last reported total, it returns default
		/// without sending a request.
		/// </summary>
		private async Task<PageResult<ProductListItem>> LoadProductsPageAsync(int pageNumber, int pageSize, bool isRefresh)
		{
			PageResult<ProductListItem> pageResult = default;
			if (_productsCurrentPage <= _productsTotalPages)
			{
				var request = GetProductsParams();
				request.PageIndex = _productsCurrentPage + 1;
				var productsResponse = await _managementUniformity.GetProducts(request);
				_productsCurrentPage++;
				// TotalCount is the overall item count from the server, while Items holds only
				// this page's converted products.
				pageResult = new PageResult<ProductListItem>(productsResponse.TotalCount, productsResponse.CurrentPage.Select( x => new ProductListItem(_uniformityConverter.GetUniformityProductsFromDto(x))).ToList());

				if (isRefresh)
				{
					// A refresh swaps in a fresh empty collection before this page is added,
					// dropping earlier pages.
					Products = new ObservableRangeCollection<ProductListItem>();
				}

				Products.AddRange(pageResult.Items);

				_productsTotalPages = productsResponse.TotalPages;
			}
            return pageResult;
        }

		private async Task TryLoadProductsV2(bool showIsBusy)
		{
			await TryRun(async () =>
			{
				// Always asks for page 1; which server page is fetched is decided by
				// _productsCurrentPage inside the loader, not by this number.
				await UniformityProductsPaginator.LoadPage(1, false);
				ShowPullRefreshSpinner = false;
				RaisePropertiesChanged(new[] { nameof(Products), nameof(IsProductsEmpty) });
			}, hasBusy: showIsBusy);
		}
		#endregion
	}
}
