/*
 * Code-behind for the uniformity shopping cart page. It sets the row templates for the basket and
 * price lists, animates basket cells as they appear, and swings a description arrow when the
 * product details are toggled. It also keeps the price list's height matched to its number of
 * rows. OnAppearing takes the cart view model from the binding context, stores it in vm,
 * subscribes to its PropertyChanged and sizes the price list. OnDisappearing removes that
 * subscription. The height recalculation reads vm, so it depends on OnAppearing having set it
 * first.
 */
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.ViewModels;
using System.Linq;
using System;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Xamarin.Forms.Xaml;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniformityShoppingCartPage : BaseStaffPage
    {
        /// <summary>
        /// Set in OnAppearing and read by the property-changed handler and the height
        /// recalculation.
        /// </summary>
        private UniformityShoppingCartViewModel vm;

        public UniformityShoppingCartPage()
        {
            this.InitializeNavigationPageProperties();

            InitializeComponent();
            // The cart's rows, built by CreateProductInBasketCell, and its price list's, by
            // CreateShoppingCartItemTemplate.
            ProductsListBasket.ItemTemplate = new DataTemplate(CreateProductInBasketCell);
            PricesListView.ItemTemplate = CreateShoppingCartItemTemplate();

            //Add animation for product list basket items 
            ProductsListBasket.PreRevealAnimationAsync = async viewCell =>
            {
                // BeginInvokeOnMainThread only posts this work to the main thread, so the outer
                // lambda's task completes without waiting for the 200 ms delay.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The pre-reveal step hides the cell and turns it edge-on, so the reveal step
                    // can fade it in and rotate it back to 0.
                    viewCell.View.Opacity = 0;

                    // A vertical grid tips cells around the X axis (90). Other layouts turn them
                    // around the Y axis (-90).
                    if (ProductsListBasket.CollectionLayout == Gardaria.Employee.Forms.Controls.Collections.CollectionViewLayout.VerticalGrid)
                    {
                        viewCell.View.RotationX = 90;
                    }
                    else
                    {
                        viewCell.View.RotationY = -90;
                    }

                    await Task.Delay(200);
                });
            };

            ProductsListBasket.RevealAnimationAsync = async viewCell =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The fade and the rotation are awaited one after the other at 250 ms each, so
                    // a cell takes about 500 ms to fully appear.
                    await viewCell.View.FadeTo(1, 250);

                    if (ProductsListBasket.CollectionLayout == Gardaria.Employee.Forms.Controls.Collections.CollectionViewLayout.VerticalGrid)
                    {
                        await viewCell.View.RotateXTo(0, 250);
                    }
                    else
                    {
                        await viewCell.View.RotateYTo(0, 250);
                    }                   
                });

                //This task result is to allow come up with an Action to be called to start with the animation of items
                await Task.FromResult(0);
            };

            //If no keep a padding at the end of the table of prices.
            PricesListView.ScrollTo(PricesListView.ItemsSource, ScrollToPosition.End, true);
        }

        /// <summary>
        /// Image file names exposed as read-only properties.
        /// </summary>
        public string BackButton => "menu-back.svg";

        public string EmtyIcon => "icon_vacio.svg";

        public string ProductPlusIcon => "boton_mas_activado_iphone.svg";

        public string ProductLessIcon => "boton_menos_activado_iphone.svg";

        public string DownArrowIcon => "flecha_inferior.svg";

        public string UpArrowIcon => "flecha_superior.svg";

        public string DeleteIcon => "delete_1.svg";

        /// <summary>
        /// Rotates the arrow half a turn relative to its current angle: +180 while the details are
        /// visible, -180 otherwise. Repeated taps swing it back and forth. The check reads
        /// visibility before the command runs and changes it.
        /// </summary>
        public void RotateArrowDescription(object sender, EventArgs args)
        {
            //We change the arrow appearance to the state of the information is shown
            if (DetailsPoints.IsVisible)
            {
                ArrowDownDescription.RelRotateTo(180, 250);
            }
            else
            {
                ArrowDownDescription.RelRotateTo(-180, 250);
            }

            //Call the command to show the description of the product
            if (ArrowDownDescription.BindingContext is UniformityShoppingCartViewModel bindindContext)
            {
                bindindContext.CmdChangeDescriptionVisibility.Execute();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The view model is taken from BindingContext.DataContext. Any other context type
            // leaves vm and the subscription unset.
            if (BindingContext.DataContext is UniformityShoppingCartViewModel shoppingCartVm && shoppingCartVm != null)
            {
                vm = shoppingCartVm;
                vm.PropertyChanged += ViewModel_PropertyChanged;

                // The list is sized here only when prices already exist. Later reassignments of
                // RatePaxPrices resize it through ViewModel_PropertyChanged.
                if (vm.RatePaxPrices != null && vm.RatePaxPrices.Any())
                {
                    RecalculateHeightOfRatePaxPricesList();
                }
            }
        }

        protected override void OnDisappearing()
        {
            vm.PropertyChanged -= ViewModel_PropertyChanged;
            base.OnDisappearing();
        }
        
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(vm.RatePaxPrices))
            {
                RecalculateHeightOfRatePaxPricesList();
            }
        }

        private void RecalculateHeightOfRatePaxPricesList()
        {
            // Each row takes RowHeight, plus 20 of spare space at the end. For example, a
            // RowHeight of 40 with 3 prices gives 40 * 3 + 20 = 140.
            PricesListView.HeightRequest = PricesListView.RowHeight * vm.RatePaxPrices.Count + 20;
        }
    }
}
