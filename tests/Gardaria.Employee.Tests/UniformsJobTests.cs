using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.Forms.Pages;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.MVVM.Models.Enums;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Forms.Controls;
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

        /// <summary>
        /// A price row of his shirt: its name, quantity, and points each and in all.
        /// </summary>
        private static readonly string[] LineTexts = { "CAMISA PILOTO MANGA CORTA", "1 x", "25", Staff.Resources.AppResources.Uniformity_ptos_label, "25", Staff.Resources.AppResources.Uniformity_ptos_label };

        public UniformsJobTests(RunningProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public async Task Uniforms_AnOrderGoesFromTheProductsToTheCartToSent_AndLaterHisDeliveryIsConfirmed()
        {
            try
            {
                var orders = await OpenUniformsAsync();
                var known = orders.Orders.Select(item => item.Order.Id).ToList();
                // The seed's year points of his PILOTOS range, less the points of his orders.
                Assert.Equal(400 - orders.Orders.Where(order => order.Order.Status != OrderStatus.Cancelled).Sum(order => order.Order.Points), orders.UniformitySummary.AvailablePoints);
                await StaffBackendJobTests.TapTextAsync(_program, Resources.AppResources.Walkthrough_Staff_Title_5);

                // A shirt in his size and one in 42 into the cart, and the order sent with a pick-up
                // base, his phone and his signature, drawn with his finger on the form's pad.
                var products = await RunningProgramFixture.ShownAsync<UniformityProductsViewModel>();
                var detail = await OpenProductAsync(products, "Camisa piloto manga corta");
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
                cartShown = detail.ShoppingCartContainer;
                var badge = detail.ShoppingCartBadge;
                await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Uniformity_Product_Detail_AddToShoppingCart_Message);
                await Until(() => detail.ShoppingCartBadge > badge ? detail : null);
                Assert.Equal("40", detail.ShoppingCartContainer.Products.Last().Size);
                // Once his cart is stored and shown anew, he touches 42 and adds it too, a second
                // line of the shirt.
                await Until(() => detail.ShoppingCartContainer != cartShown ? detail : null);
                await StaffBackendJobTests.TapTextAsync(_program, "42");
                badge = detail.ShoppingCartBadge;
                await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Uniformity_Product_Detail_AddToShoppingCart_Message);
                await Until(() => detail.ShoppingCartBadge > badge ? detail : null);
                Assert.Equal(new[] { "40", "42" }, detail.ShoppingCartContainer.Products.Select(product => product.Size));
                // A link to a product since withdrawn opens a detail that cannot load it; with his
                // cart shown there, the device's back button leaves it for the shirt's.
                Tap(() => Android.App.Application.Context.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView,
                    Android.Net.Uri.Parse("gardariapeople://crew/uniformity/products/details/?id=5d2c8e10-7b3a-4f21-b6c4-000000000199"))));
                var withdrawn = await Until(() => RunningProgramFixture.Shown() is UniformityProductsDetailViewModel shown && shown != detail ? shown : null);
                await Until(() => withdrawn.LoadProductByIdTask?.Task.IsCompleted == true && !withdrawn.IsBusy && withdrawn.ShoppingCartBadge > 0 ? withdrawn : null);
                Back();
                await Until(() => RunningProgramFixture.Shown() == detail ? detail : null);
                // Back on the products, he opens his cart with the bar's cart button once its badge counts the shirt.
                Back();
                Assert.Same(products, await RunningProgramFixture.ShownAsync<UniformityProductsViewModel>());
                var cartButton = ((MvxBasePage)RunningProgramFixture.ShownPage()).NavigationBarItems.Single();
                await Until(() => products.CanGoToShoppingCart && cartButton.IsEnabled && products.ShoppingCartBadge == detail.ShoppingCartBadge ? products : null);
                Tap(((IMenuItemController)cartButton).Activate);
                var cart = await RunningProgramFixture.ShownAsync<UniformityShoppingCartViewModel>();
                await Until(() => cart.LoadProductsTask?.Task.IsCompleted == true && !cart.IsBusy ? cart : null);
                // His lines' rows, as the list makes them, show the shirt in 40 and in 42; the second's
                // card opens the shirt's detail in 42, where he touches 41, and back on the cart the
                // rows read 40 and 41, a unit each, as does the cart he keeps.
                var cartPage = RunningProgramFixture.ShownPage();
                var basket = cartPage.FindByName<CollectionView>("ProductsListBasket");
                Func<string, string[]> rowTexts = size => new[] { "CAMISA PILOTO MANGA CORTA", $"25 {Staff.Resources.AppResources.Uniformity_Points}", Staff.Resources.AppResources.Uniformity_Size_Label, size, "1" };
                var rows = cart.ProductsInBasket.Select(item => Row(basket, item)).ToList();
                var second = cart.ProductsInBasket[1];
                Assert.Equal(new[] { "40", "42" }.Select(rowTexts), rows.Select(row => row.Descendants().OfType<Label>().Select(label => label.Text).ToArray()));
                await StaffBackendJobTests.TapAsync(_program, rows[1].Descendants().OfType<PancakeView>().Single());
                var edited = await RunningProgramFixture.ShownAsync<UniformityProductsDetailViewModel>();
                Assert.Equal("42", (await Until(() => edited.IsBusy ? null : edited.Sizes?.SingleOrDefault(shown => shown.IsSelected))).Size);
                await StaffBackendJobTests.TapTextAsync(_program, "41");
                Back();
                Assert.Same(cart, await RunningProgramFixture.ShownAsync<UniformityShoppingCartViewModel>());
                await Until(() => cart.ProductsInBasket.Count == 2 && !cart.ProductsInBasket.Contains(second) ? cart : null);
                Assert.Equal(new[] { "40", "41" }.Select(rowTexts), cart.ProductsInBasket.Select(item => Row(basket, item).Descendants().OfType<Label>().Select(label => label.Text).ToArray()));
                Assert.Equal(new[] { "40", "41" }, cart.ShoppingCartContainer.Products.Select(product => product.Size));
                // The summary's arrow shows his points and the price list, a row a line.
                await StaffBackendJobTests.TapAsync(_program, cartPage.FindByName<View>("ArrowDownDescription"));
                var prices = cartPage.FindByName<ListView>("PricesListView");
                await Until(() => prices.IsVisible ? prices : null);
                Assert.Equal(LineTexts, Texts(prices));
                var form = await RequestOrderAsync();
                var pad = RunningProgramFixture.ShownPage().Descendants().OfType<SignatureView>().Single();
                Assert.True(pad.IsVisible);
                Tap(() =>
                {
                    PickBase(form);
                    PhoneTyped().Text = "600000001";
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

                // Sent; once the uniform department has taken it in progress (the seed's
                // ProcessingSeconds later), its detail shows his signed order form and he confirms
                // the delivery with a rating.
                orders = await ContinuedAsync();
                var sent = await Until(() => orders.Orders?.SingleOrDefault(item => !known.Contains(item.Order.Id)));
                var order = await OpenOrderAsync(await PulledAsync(orders, sent.Order.Id, OrderStatus.InProgress));
                Assert.Equal(LineTexts, Texts(RunningProgramFixture.ShownPage().FindByName<ListView>("LV_Prodructs")));
                // Stored with his phone, its prefix the form's, and his signature, which his signed form's PDF draws.
                var stored = await StoredOrderAsync(sent.Order.Id);
                Assert.Equal("+34600000001", (string)stored["Mobile"]);
                Assert.Equal(signature, (string)stored["SignatureImage"]);
                Assert.Contains("/Subtype /Image", Encoding.ASCII.GetString(order.Order.PickupDocument));
                await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Uniformity_Feddback_Confirmation_Title);
                var dialog = await Until(() => order.IsBusy ? null : PopupNavigation.Instance.PopupStack.LastOrDefault() as FeedBackDialog);
                // With no star touched, it is refused and stays; with the fifth, it is sent.
                var send = dialog.Descendants().OfType<MaterialButton>().Single(button => button.Command == dialog.ButtonRightCommand);
                Tap(send.SendClicked);
                await Until(() => string.IsNullOrEmpty(((FeedbackDialogParams)dialog.BindingContext).StarError) ? null : dialog);
                Assert.Contains(dialog, PopupNavigation.Instance.PopupStack);
                var star = dialog.Descendants().OfType<View>().Last(view => view.BindingContext is FeedbackStar && view.GestureRecognizers.Any());
                await StaffBackendJobTests.TapAsync(_program, star);
                Tap(() =>
                {
                    dialog.FindByName<Editor>("chatTextInput").Text = "Todo correcto.";
                    send.SendClicked();
                });

                // The dialog and the detail close, and his orders show it delivered.
                await RunningProgramFixture.ShownAsync<UniformityOrdersViewModel>();
                await Until(() => orders.Orders?.SingleOrDefault(item => item.Order.Id == sent.Order.Id && item.Order.Status == OrderStatus.Delivered));
                Assert.DoesNotContain(dialog, PopupNavigation.Instance.PopupStack);
            }
            finally
            {
                await LeaveStaffAsync();
            }
        }

        [Fact]
        public async Task Uniforms_HisNewOrder_IsCancelledFromItsDetail()
        {
            try
            {
                var orders = await OpenUniformsAsync();
                var created = await PulledAsync(orders, await SendOrderAsync(), OrderStatus.Created);
                var order = await OpenOrderAsync(created);
                await Until(() => order.IsCancelButtonVisible ? order : null);
                await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Expenses_Swipe_Cancel_Label);
                var question = await Until(() => PopupNavigation.Instance.PopupStack.OfType<TitleQuestionDialog>().LastOrDefault());
                Tap(() => question.Descendants().OfType<MaterialButton>().Single(button => button.Text == Staff.Resources.AppResources.Uniformity_Feddback_Confirmation_Check_Button).SendClicked());

                // The detail closes, his orders show it cancelled, and so does the back end.
                await RunningProgramFixture.ShownAsync<UniformityOrdersViewModel>();
                await Until(() => orders.Orders?.SingleOrDefault(item => item.Order.Id == created.Order.Id && item.Order.Status == OrderStatus.Cancelled));
                Assert.Equal((int)OrderStatus.Cancelled, (int)(await StoredOrderAsync(created.Order.Id))["Status"]);
            }
            finally
            {
                await LeaveStaffAsync();
            }
        }

        [Fact]
        public async Task Uniforms_HisOrderInProgress_IsEditedFromItsDetail_HisPhoneKept()
        {
            try
            {
                var orders = await OpenUniformsAsync();
                var id = await SendOrderAsync();
                await OpenOrderAsync(await PulledAsync(orders, id, OrderStatus.InProgress));
                // Edit opens his cart with the order's line; from there he sends it again.
                await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Booking_Detail_Edit);
                var cart = await RunningProgramFixture.ShownAsync<UniformityShoppingCartViewModel>();
                await Until(() => cart.LoadProductsTask?.Task.IsCompleted == true && !cart.IsBusy ? cart : null);
                Assert.Equal("Camisa piloto manga corta", cart.ProductsInBasket.Single().ProductInBasket.Name);
                var form = await RequestOrderAsync();
                // His stored phone shows without its prefix; he signs and sends it as it is.
                Assert.Equal("600000001", PhoneTyped().Text);
                var pad = RunningProgramFixture.ShownPage().Descendants().OfType<SignatureView>().Single();
                Tap(() =>
                {
                    pad.OnTouchesBegan(new Point(10, 40));
                    pad.OnTouchesEnded(new Point(120, 35));
                });
                var signature = await Until(() => string.IsNullOrEmpty(form.SignaturePointsBase64.Value) ? null : form.SignaturePointsBase64.Value);
                await StaffBackendJobTests.TapTextAsync(_program, Resources.AppResources.Reports_Send);

                await ContinuedAsync();
                var stored = await StoredOrderAsync(id);
                Assert.Equal(new[] { "+34600000001", signature }, new[] { (string)stored["Mobile"], (string)stored["SignatureImage"] });
            }
            finally
            {
                await LeaveStaffAsync();
            }
        }

        [Fact]
        public async Task Uniforms_HisJacketSentHome_AsksForTheAddress_WhichHisOrderStores()
        {
            try
            {
                // He orders a jacket, which the remote config sends apart.
                var orders = await OpenUniformsAsync();
                var known = orders.Orders.Select(item => item.Order.Id).ToList();
                await StaffBackendJobTests.TapTextAsync(_program, Resources.AppResources.Walkthrough_Staff_Title_5);
                var products = await RunningProgramFixture.ShownAsync<UniformityProductsViewModel>();
                var detail = await OpenProductAsync(products, "Chaqueta piloto");
                await Until(() => detail.IsBusy ? null : detail.Heights);
                var badge = detail.ShoppingCartBadge;
                await StaffBackendJobTests.TapTextAsync(_program, "52");
                var heights = RunningProgramFixture.ShownPage().FindByName<ListView>("ListSizes");
                await StaffBackendJobTests.TapAsync(_program, heights, () => heights.NotifyRowTapped(1));
                await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Uniformity_Product_Detail_AddToShoppingCart_Message);
                await Until(() => detail.ShoppingCartBadge > badge ? detail : null);
                Back();
                var cartButton = ((MvxBasePage)(await Until(() => RunningProgramFixture.Shown() == products ? RunningProgramFixture.ShownPage() : null))).NavigationBarItems.Single();
                await Until(() => products.CanGoToShoppingCart && cartButton.IsEnabled && products.ShoppingCartBadge == detail.ShoppingCartBadge ? products : null);
                Tap(((IMenuItemController)cartButton).Activate);
                var cart = await RunningProgramFixture.ShownAsync<UniformityShoppingCartViewModel>();
                await Until(() => cart.LoadProductsTask?.Task.IsCompleted == true && !cart.IsBusy ? cart : null);
                var form = await RequestOrderAsync();

                // The jacket's delivery: sent home shows the address fields, the base pick-up hides them.
                var page = RunningProgramFixture.ShownPage();
                var delivery = page.Descendants().OfType<Picker>().Single(picker => picker.ItemsSource == form.VestAndBadgeBaseDeliveryPickOptions);
                var addressFields = (StackLayout)page.Descendants().OfType<Entry>().First(entry => entry != PhoneTyped()).Parent;
                var numberAndTown = (Grid)addressFields.Children[1];
                await Until(() => delivery.IsVisible && delivery.IsEnabled && !addressFields.IsVisible ? delivery : null);
                // A shirt line his cart may still hold from an earlier order is picked up at a base: he picks his.
                if (form.IsBasePickUpCIVisible)
                {
                    Tap(() => PickBase(form));
                }
                Tap(() => delivery.SelectedIndex = 0);
                await Until(() => addressFields.IsVisible ? addressFields : null);
                // Before he types, each box and picker says what it takes.
                Assert.Equal(new[] { Staff.Resources.AppResources.Uniformity_HomeAddress_AddressStreet, Staff.Resources.AppResources.Uniformity_Orders_OrderBy_Number, Staff.Resources.AppResources.Uniformity_HomeAddress_AddressPopulation, Staff.Resources.AppResources.Uniformity_Reminder_TCP_Reminder_BCN_Text_PostalCode },
                             new[] { addressFields.Children[0], numberAndTown.Children[0], numberAndTown.Children[1], addressFields.Children[2] }.Select(entry => ((Entry)entry).Placeholder));
                Assert.Equal(new[] { Staff.Resources.AppResources.Uniformity_PersonalDetails_BaseCI, Staff.Resources.AppResources.Vest_And_Badge_Base_Delivery },
                             new[] { page.Descendants().OfType<Picker>().Single(picker => picker.ItemsSource == form.BasePickOptionsCI), delivery }.Select(picker => picker.Title));
                Tap(() => delivery.SelectedIndex = 1);
                await Until(() => addressFields.IsVisible ? null : addressFields);
                var pad = page.Descendants().OfType<SignatureView>().Single();
                Tap(() =>
                {
                    delivery.SelectedIndex = 0;
                    PhoneTyped().Text = "611000111";
                    pad.OnTouchesBegan(new Point(10, 40));
                    pad.OnTouchesEnded(new Point(120, 35));
                });
                await Until(() => string.IsNullOrEmpty(form.SignaturePointsBase64.Value) ? null : form);

                // Sent with no address, it is refused; with his address typed, it is stored and its detail shows it.
                await StaffBackendJobTests.TapTextAsync(_program, Resources.AppResources.Reports_Send);
                await Until(() => form.IsBusy || form.AddressStreet.IsValid ? null : form);
                Assert.Same(form, RunningProgramFixture.Shown());
                Tap(() =>
                {
                    ((Entry)addressFields.Children[0]).Text = "Calle Mayor";
                    ((Entry)numberAndTown.Children[0]).Text = "12";
                    ((Entry)numberAndTown.Children[1]).Text = "Madrid";
                    ((Entry)addressFields.Children[2]).Text = "28013";
                });
                await StaffBackendJobTests.TapTextAsync(_program, Resources.AppResources.Reports_Send);
                orders = await ContinuedAsync();
                var order = await OpenOrderAsync(await Until(() => orders.Orders?.SingleOrDefault(item => !known.Contains(item.Order.Id))));
                var stored = await StoredOrderAsync(order.Order.Id.ToString());
                Assert.Equal(new[] { "Calle Mayor", "12", "Madrid", "28013", "+34611000111" }, new[] { "AddressStreet", "AddressNumber", "AddressPopulation", "AddressZipCode", "Mobile" }.Select(key => (string)stored[key]));
                await StaffBackendJobTests.TapTextAsync(_program, "Calle Mayor 12, 28013, Madrid", false);
            }
            finally
            {
                await LeaveStaffAsync();
            }
        }

        /// <summary>
        /// A new order of his shirt, sent from another device of his; its id.
        /// </summary>
        private static async Task<string> SendOrderAsync()
        {
            using var client = RunningProgramFixture.BackendClient(CrewEmail);
            var request = new JObject { ["Products"] = new JArray(new JObject { ["Id"] = "5d2c8e10-7b3a-4f21-b6c4-000000000103", ["Quantity"] = 1, ["Size"] = "40" }), ["Base"] = "BCN", ["Mobile"] = "+34600000001" };
            var sent = await client.PostAsync("http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api/v1/uniformidad/requestOrder", new StringContent(request.ToString(), Encoding.UTF8, "application/json"));
            return (string)JObject.Parse(await sent.EnsureSuccessStatusCode().Content.ReadAsStringAsync())["Id"];
        }

        /// <summary>
        /// The order's row once his orders, pulled a second apart (the list refreshing as a pull
        /// makes it), show it with the status.
        /// </summary>
        private async Task<OrderListItem> PulledAsync(UniformityOrdersViewModel orders, string id, OrderStatus status)
        {
            var list = RunningProgramFixture.ShownPage().FindByName<ListView>("OrdersListView");
            OrderListItem shown = null;
            for (var waited = 0; shown == null && waited < 30; waited++)
            {
                await Task.Delay(1000);
                Tap(((IListViewController)list).SendRefreshing);
                var listed = await Until(() => orders.Orders.SingleOrDefault(item => item.Order.Id == id));
                shown = listed.Order.Status == status ? listed : null;
            }

            Assert.NotNull(shown);
            return shown;
        }

        /// <summary>
        /// From his crew area to the staff home's uniforms tile: his orders, once they are loaded.
        /// The staff area opens with his home's people button or, in his crew tabs, with the area
        /// drop-down's Staff.
        /// </summary>
        private async Task<UniformityOrdersViewModel> OpenUniformsAsync()
        {
            if (await _program.SignedInAsync<BaseViewModel>(CrewEmail) is NotifyHomeViewModel)
            {
                await StaffBackendJobTests.TapAsync(_program, RunningProgramFixture.ShownPage().Descendants().OfType<SvgImageButton>().Single(button => button.ImageFile == "mainpage-people.svg"));
            }
            else
            {
                Tap(((IMenuItemController)((DropDownPage)((NavigationPage)((TabbedPage)RunningProgramFixture.ShownPage()).CurrentPage).CurrentPage).NavigationBarItems.Single(item => item.ImageName == DropDownPage.DropDownIcon)).Activate);
                await StaffBackendJobTests.TapTextAsync(_program, CurrentApplicationEnum.Staff.ToString());
            }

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

            // He touches the uniforms tile, made as the home's grid makes it.
            var tile = Row(RunningProgramFixture.ShownPage().FindByName<CollectionView>("ModulesList"), home.Modules.Single(module => module.Name == Staff.Resources.AppResources.Employee_Portal_Uniformity));
            await StaffBackendJobTests.TapAsync(_program, tile.Descendants().OfType<PancakeView>().Single());
            var orders = await RunningProgramFixture.ShownAsync<UniformityOrdersViewModel>();
            return await Until(() => orders.CmdCreateNewOrderCommand.CanExecute() && orders.UniformitySummary != null ? orders : null);
        }

        /// <summary>
        /// The product's detail, opened by touching its item in the products grid, which selects
        /// it as the platform does on a touch.
        /// </summary>
        private async Task<UniformityProductsDetailViewModel> OpenProductAsync(UniformityProductsViewModel products, string name)
        {
            var product = await Until(() => products.IsBusy ? null : products.Products?.FirstOrDefault(shown => shown.Product.Name == name));
            var grid = RunningProgramFixture.ShownPage().FindByName<CollectionView>("ProductsList");
            Tap(() => grid.SelectedItem = product);
            return await RunningProgramFixture.ShownAsync<UniformityProductsDetailViewModel>();
        }

        /// <summary>
        /// His pick-up base, BCN, picked on the form's base picker, as the platform's picker sets the
        /// choice made.
        /// </summary>
        private static void PickBase(UniformityRequestOrderFormViewModel form) =>
            RunningProgramFixture.ShownPage().Descendants().OfType<Picker>().Single(picker => picker.ItemsSource == form.BasePickOptionsCI).SelectedItem =
                form.BasePickOptionsCI.Single(option => option.Name == "BCN");

        /// <summary>
        /// The order form, opened with the cart's request button, once its bases and settings are loaded.
        /// </summary>
        private async Task<UniformityRequestOrderFormViewModel> RequestOrderAsync()
        {
            await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Uniformity_request_order_button_label);
            var form = await RunningProgramFixture.ShownAsync<UniformityRequestOrderFormViewModel>();
            return await Until(() => form.LoadBasesTask?.Task.IsCompleted == true && form.LoadProductsConfigTask?.Task.IsCompleted == true && !form.IsBusy ? form : null);
        }

        /// <summary>
        /// The confirmation shown once the form is sent, left with its Continue: his orders.
        /// </summary>
        private async Task<UniformityOrdersViewModel> ContinuedAsync()
        {
            var confirmation = await RunningProgramFixture.ShownAsync<UniformityOrderComfirmationViewModel>();
            await Until(() => confirmation.IsSavingPdfBusy || confirmation.IsBusy ? null : confirmation);
            await StaffBackendJobTests.TapTextAsync(_program, Staff.Resources.AppResources.Travels_Continue);
            return await RunningProgramFixture.ShownAsync<UniformityOrdersViewModel>();
        }

        /// <summary>
        /// The order's detail, opened by touching its row in his orders, once it has loaded.
        /// </summary>
        private async Task<UniformityOrdersDetailViewModel> OpenOrderAsync(OrderListItem item)
        {
            var list = RunningProgramFixture.ShownPage().FindByName<ListView>("OrdersListView");
            await StaffBackendJobTests.TapAsync(_program, list, () => list.NotifyRowTapped(list.ItemsSource.Cast<OrderListItem>().ToList().IndexOf(item)));
            var order = await RunningProgramFixture.ShownAsync<UniformityOrdersDetailViewModel>();
            return await Until(() => order.Order?.Id.ToString() == item.Order.Id ? order : null);
        }

        /// <summary>
        /// Back to the crew area through the staff home's app selector.
        /// </summary>
        private async Task LeaveStaffAsync()
        {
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
        /// The texts of the first row of <paramref name="list"/>, made as the platform makes it.
        /// </summary>
        private string[] Texts(ListView list)
        {
            string[] texts = null;
            Tap(() => texts = ((ViewCell)((ITemplatedItemsView<Cell>)list).TemplatedItems[0]).View.Descendants().OfType<Label>().Select(label => label.Text).ToArray());
            return texts;
        }

        /// <summary>
        /// The text box of the phone on the page shown, which takes what he types.
        /// </summary>
        private static Entry PhoneTyped() => RunningProgramFixture.ShownPage().Descendants().OfType<PhoneEntry>().Single().Descendants().OfType<Entry>().Single();

        /// <summary>
        /// The device's back button, pressed on the activity shown.
        /// </summary>
        private void Back() => Tap(() => Xamarin.Essentials.Platform.CurrentActivity.OnBackPressed());

        private static Task<T> Until<T>(Func<T> value) where T : class => RunningProgramFixture.Until(value);
    }
}
