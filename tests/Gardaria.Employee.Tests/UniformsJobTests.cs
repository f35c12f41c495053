using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.Forms.Pages;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Orders;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Products;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xunit;
using NotifyHomeViewModel = Gardaria.Employee.Notify.MVVM.ViewModels.HomeViewModel;
using StaffHomeViewModel = Gardaria.Employee.Staff.MVVM.HomeViewModel;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The uniforms job of the crew member, for whom the seed turns uniforms on: from the staff
    /// home's tile, an order from the products to the cart to sent, and later its delivery
    /// confirmed. What he taps runs on the main thread.
    /// </summary>
    [Collection(RunningProgramCollection.Name)]
    public class UniformsJobTests
    {
        private const string CrewEmail = "luis.martin@airline.example";
        private readonly RunningProgramFixture _program;

        public UniformsJobTests(RunningProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public async Task Uniforms_AnOrderGoesFromTheProductsToTheCartToSent_AndLaterHisDeliveryIsConfirmed()
        {
            var crewArea = await _program.SignedInAsync<BaseViewModel>(CrewEmail);
            try
            {
                var goStaff = crewArea is NotifyHomeViewModel crewHome ? crewHome.CmdStartStaff
                    : ((CalendarViewModel)((TabsViewModel)crewArea).CalendarViewModel).CmdGoStaff;
                await Tap(() => goStaff.ExecuteAsync());
                var home = await RunningProgramFixture.ShownAsync<StaffHomeViewModel>();
                // Its tiles show once his staff data is loaded (the home stores his user anew, and a
                // screen opened meanwhile would read none).
                await (await Until(() => home.LoadUserInfoTask)).Task;
                // The walkthrough of its modules, shown over it until he views it, he leaves with the device's back button.
                if (PopupNavigation.Instance.PopupStack.OfType<WalkthroughPage>().Any())
                {
                    Back();
                    await Until(() => PopupNavigation.Instance.PopupStack.Any() ? null : home);
                }

                await Tap(() => home.CmdGoUniformity.ExecuteAsync(true));
                var orders = await RunningProgramFixture.ShownAsync<UniformityOrdersViewModel>();
                await Until(() => orders.CmdCreateNewOrderCommand.CanExecute() && orders.UniformitySummary != null ? orders : null);
                // The seed's year points of his PILOTOS range, less the points of his orders.
                Assert.Equal(400 - orders.Orders.Where(order => order.Order.Status != OrderStatus.Cancelled).Sum(order => order.Order.Points), orders.UniformitySummary.AvailablePoints);
                await StaffBackendJobTests.TapTextAsync(_program, Resources.AppResources.Walkthrough_Staff_Title_5);

                // A shirt in his size into the cart, and the order sent with a pick-up base, his
                // phone and his signature, drawn with his finger on the form's pad.
                var products = await RunningProgramFixture.ShownAsync<UniformityProductsViewModel>();
                var shirt = await Until(() => products.IsBusy ? null : products.Products?.FirstOrDefault(product => product.Product.Name == "Camisa piloto manga corta"));
                _ = Tap(() => products.CmdGoToProductDetail.ExecuteAsync(shirt));
                var detail = await RunningProgramFixture.ShownAsync<UniformityProductsDetailViewModel>();
                await Until(() => detail.IsBusy ? null : detail.Sizes);
                // He touches his size, 40 (the first, 38, is shown picked).
                await StaffBackendJobTests.TapTextAsync(_program, "40");
                // His size guide, left with the device's back button for the detail again.
                await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Uniformity_Size_Guide_Title);
                var guide = await RunningProgramFixture.ShownAsync<UniformitySizeGuideViewModel>();
                Assert.EndsWith("UniformitySizeGuide_PILOTOS_M.html", await Until(() => guide.Url));
                var cartShown = detail.ShoppingCartContainer;
                Back();
                Assert.Same(detail, await RunningProgramFixture.ShownAsync<UniformityProductsDetailViewModel>());
                // Shown again, the detail reloads his stored cart; he adds once it shows.
                await Until(() => detail.ShoppingCartContainer != cartShown ? detail : null);
                var badge = detail.ShoppingCartBadge;
                await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Uniformity_Product_Detail_AddToShoppingCart_Message);
                await Until(() => detail.ShoppingCartBadge > badge ? detail : null);
                Assert.Equal("40", detail.ShoppingCartContainer.Products.Last().Size);
                // Back on the products, he opens his cart with the bar's cart button once its badge counts the shirt.
                Back();
                Assert.Same(products, await RunningProgramFixture.ShownAsync<UniformityProductsViewModel>());
                var cartButton = ((MvxBasePage)RunningProgramFixture.ShownPage()).NavigationBarItems.Single();
                await Until(() => products.CanGoToShoppingCart && cartButton.IsEnabled && products.ShoppingCartBadge == detail.ShoppingCartBadge ? products : null);
                Tap(((IMenuItemController)cartButton).Activate);
                var cart = await RunningProgramFixture.ShownAsync<UniformityShoppingCartViewModel>();
                await Until(() => cart.LoadProductsTask?.Task.IsCompleted == true && !cart.IsBusy ? cart : null);
                // His line's row, as the list makes it, shows the shirt; its card opens the shirt's
                // detail in his size, where he touches 41, and back on the cart the row reads 41.
                var cartPage = RunningProgramFixture.ShownPage();
                var row = Row(cartPage.FindByName<CollectionView>("ProductsListBasket"), cart.ProductsInBasket.Single());
                Assert.Equal(new[] { "CAMISA PILOTO MANGA CORTA", $"25 {Staff.Resources.AppResources.Uniformity_Points}", Staff.Resources.AppResources.Uniformity_Size_Label, "40", "1" }, row.Descendants().OfType<Label>().Select(label => label.Text));
                await StaffBackendJobTests.TapAsync(_program, row.Descendants().OfType<PancakeView>().Single());
                var edited = await RunningProgramFixture.ShownAsync<UniformityProductsDetailViewModel>();
                Assert.Equal("40", (await Until(() => edited.IsBusy ? null : edited.Sizes?.SingleOrDefault(shown => shown.IsSelected))).Size);
                await StaffBackendJobTests.TapTextAsync(_program, "41");
                Back();
                Assert.Same(cart, await RunningProgramFixture.ShownAsync<UniformityShoppingCartViewModel>());
                var line = await Until(() => cart.ProductsInBasket.SingleOrDefault(shown => shown.ProductInBasket.Size == "41"));
                Assert.Contains("41", Row(cartPage.FindByName<CollectionView>("ProductsListBasket"), line).Descendants().OfType<Label>().Select(label => label.Text));
                // The summary's arrow shows his points and the price list, whose rows are cells.
                await StaffBackendJobTests.TapAsync(_program, cartPage.FindByName<View>("ArrowDownDescription"));
                var prices = cartPage.FindByName<ListView>("PricesListView");
                await Until(() => prices.IsVisible ? prices : null);
                Assert.IsType<ViewCell>(((ITemplatedItemsView<Cell>)prices).TemplatedItems[0]);
                await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Uniformity_request_order_button_label);
                var form = await RunningProgramFixture.ShownAsync<UniformityRequestOrderFormViewModel>();
                await Until(() => form.LoadBasesTask?.Task.IsCompleted == true && form.LoadProductsConfigTask?.Task.IsCompleted == true && !form.IsBusy ? form : null);
                var pad = RunningProgramFixture.ShownPage().Descendants().OfType<SignatureView>().Single();
                Assert.True(pad.IsVisible);
                Tap(() =>
                {
                    form.SelectedBaseCI.Value = form.BasePickOptionsCI.Single(option => option.Name == "BCN");
                    form.Phone.Value = "600000001";
                });
                // Sent unsigned, the pad shows its check message and nothing is sent.
                await StaffBackendJobTests.TapTextAsync(_program, Resources.AppResources.Reports_Send);
                await Until(() => pad.IsValid ? null : pad.Errors);
                Assert.Equal(new[] { Staff.Resources.AppResources.Expenses_Line_Error_Empty }, pad.Errors);
                Assert.Same(form, RunningProgramFixture.Shown());
                Tap(() =>
                {
                    pad.OnTouchesBegan(new Point(10, 40));
                    pad.OnTouchesMoved(new Point(60, 10));
                    pad.OnTouchesEnded(new Point(120, 35));
                });
                var signature = await Until(() => string.IsNullOrEmpty(form.SignaturePointsBase64.Value) ? null : form.SignaturePointsBase64.Value);
                await StaffBackendJobTests.TapTextAsync(_program, Resources.AppResources.Reports_Send);
                var confirmation = await RunningProgramFixture.ShownAsync<UniformityOrderComfirmationViewModel>();
                await Until(() => confirmation.IsSavingPdfBusy || confirmation.IsBusy ? null : confirmation);
                await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Travels_Continue);

                // Sent; once the uniform department has taken it in progress (the seed's
                // ProcessingSeconds later), its detail shows his signed order form and he confirms
                // the delivery with a rating.
                orders = await RunningProgramFixture.ShownAsync<UniformityOrdersViewModel>();
                var sent = await Until(() => orders.Orders?.SingleOrDefault(item => item.Order.Status == OrderStatus.Created));
                OrderListItem taken = null;
                for (var waited = 0; taken == null && waited < 30; waited++)
                {
                    await Task.Delay(1000);
                    await Tap(() => orders.CmdPullToRefresh.ExecuteAsync());
                    taken = orders.Orders.SingleOrDefault(item => item.Order.Id == sent.Order.Id && item.Order.Status == OrderStatus.InProgress);
                }

                Assert.NotNull(taken);
                Tap(() => orders.CmdItemSelected.Execute(taken));
                var order = await RunningProgramFixture.ShownAsync<UniformityOrdersDetailViewModel>();
                await Until(() => order.IsDeliveryConfirmationButtonVisible ? order : null);
                // Stored with his signature, which his signed form's PDF draws.
                Assert.Equal(signature, (string)(await StoredOrderAsync(sent.Order.Id))["SignatureImage"]);
                Assert.Contains("/Subtype /Image", Encoding.ASCII.GetString(order.Order.PickupDocument));
                Tap(() => order.CmdDeliveryConfirmation.Execute(null));
                var dialog = await Until(() => order.IsBusy ? null : PopupNavigation.Instance.PopupStack.LastOrDefault() as FeedBackDialog);
                Tap(() =>
                {
                    var feedback = (FeedbackDialogParams)dialog.BindingContext;
                    feedback.CmdStarItemSelected.Execute(feedback.Stars.Last());
                    dialog.FindByName<Editor>("chatTextInput").Text = "Todo correcto.";
                    dialog.Descendants().OfType<MaterialButton>().Single(button => button.Command == dialog.ButtonRightCommand).SendClicked();
                });

                // The dialog and the detail close, and his orders show it delivered.
                await RunningProgramFixture.ShownAsync<UniformityOrdersViewModel>();
                await Until(() => orders.Orders?.SingleOrDefault(item => item.Order.Id == sent.Order.Id && item.Order.Status == OrderStatus.Delivered));
                Assert.DoesNotContain(dialog, PopupNavigation.Instance.PopupStack);
            }
            finally
            {
                // Back to the crew area through the staff home's app selector.
                var navigation = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
                for (var back = 0; back < 8 && RunningProgramFixture.Shown() is IMvxViewModel top && !(top is StaffHomeViewModel || top is NotifyHomeViewModel || top is TabsViewModel); back++)
                {
                    await navigation.Close(top);
                }

                if (RunningProgramFixture.Shown() is StaffHomeViewModel staffHome)
                {
                    Tap(() => staffHome.CmdGoNotify.Execute(null));
                    await Until(() => RunningProgramFixture.Shown() is TabsViewModel || RunningProgramFixture.Shown() is NotifyHomeViewModel ? staffHome : null);
                }
            }
        }

        /// <summary>
        /// The order as the back-end stand-in holds it, read as the signed-in captain.
        /// </summary>
        private static async Task<JObject> StoredOrderAsync(string id)
        {
            using var client = RunningProgramFixture.BackendClient(CrewEmail);
            return JObject.Parse(await client.GetStringAsync($"http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api/v1/uniformidad/orders?id={id}"));
        }

        private void Tap(Action action) => _program.OnMainThread(action);

        /// <summary>
        /// The list's row for <paramref name="item"/>, made as the platform's adapter makes it.
        /// </summary>
        private View Row(ItemsView list, object item)
        {
            View row = null;
            Tap(() =>
            {
                row = (View)list.ItemTemplate.CreateContent();
                list.AddLogicalChild(row);
                row.BindingContext = item;
            });
            return row;
        }

        /// <summary>
        /// The device's back button, pressed on the activity shown.
        /// </summary>
        private void Back() => Tap(() => Xamarin.Essentials.Platform.CurrentActivity.OnBackPressed());

        private Task Tap(Func<Task> action) => _program.Tap(action);

        private static Task<T> Until<T>(Func<T> value) where T : class => RunningProgramFixture.Until(value);
    }
}
