/*
 * Code-behind for an order detail page that, whenever its binding context becomes an order-details
 * view model, shows or hides the price list, dashed final line and two reminder cards based on the
 * order's item count and totals, then sets a status label's text and colour from the order status.
 * Every value is read from viewModel.Data.Order, and the page keeps no state of its own.
 */
using Gardaria.Employee.Staff.Entities.Responses;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.Core;
using Gardaria.Employee.Staff.MVVM.Uniformity.Orders;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Staff.Resources.Resources;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Orders
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniformityOrdersDetailPage : BaseStaffPage
    {

        public UniformityOrdersDetailPage()
        {
            // This must run before OnBindingContextChanged can touch the XAML-named elements such
            // as PricesListView, LabelStatus and the reminder cards.
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            // Any other binding context type leaves every visibility and label setting as it was.
            if ( this.BindingContext is TemplateViewModelBase<DetailOrdersViewModelNavigation> viewModel )
            {
                // The price list and dashed line are shown or hidden together: with at least one
                // user item both appear, and with zero items both are hidden.
                if ( viewModel.Data.Order.UserItems.Count >= 1 )
                {
                    this.PricesListView.IsVisible = true;
                    this.DashedFinalLine.IsVisible = true;
                }
                else
                {
                    this.PricesListView.IsVisible = false;
                    this.DashedFinalLine.IsVisible = false;
                }
                // The pilots reminder works the other way from the price: a user total of 0 shows
                // it, while 12.5 hides it.
                if ( viewModel.Data.Order.UserTotalPrice > 0 )
                {
                    ReminderCardPilots.IsVisible = false;
                }
                else
                {
                    ReminderCardPilots.IsVisible = true;
                }
                if ( viewModel.Data.Order.TCPsTotalPrice > 0 )
                {
                    ReminderCardTCPs.IsVisible = true;
                }
                else
                {
                    ReminderCardTCPs.IsVisible = false;
                }

                // A status not matched below leaves LabelStatus text and colour unchanged from any
                // earlier binding.
                switch ( viewModel.Data.Order.Status )
                {
                    case Gardaria.Employee.Staff.Entities.Enums.EnumOrderStatus.AwaitingPayment:
                        this.LabelStatus.Text = Strings.OrderPendingTitle;
                        this.LabelStatus.TextColor = Color.FromHex( "#FFC425" );
                        break;
                    case Gardaria.Employee.Staff.Entities.Enums.EnumOrderStatus.Completed:
                        this.LabelStatus.Text = Strings.OrderCompletedTitle;
                        this.LabelStatus.TextColor = Color.FromHex( "#AED531" );
                        break;
                    case Gardaria.Employee.Staff.Entities.Enums.EnumOrderStatus.Delivering:
                        this.LabelStatus.Text = Strings.OrderDeliveringTitle;
                        this.LabelStatus.TextColor = Color.FromHex( "#71C5DB" );
                        break;
                    case Gardaria.Employee.Staff.Entities.Enums.EnumOrderStatus.NotStarted:
                        this.LabelStatus.Text = Strings.OrderNotStartedTitle;
                        this.LabelStatus.TextColor = Color.FromHex( "#B2B2B2" );
                        break;
                    case Gardaria.Employee.Staff.Entities.Enums.EnumOrderStatus.Processing:
                        this.LabelStatus.Text = Strings.OrderProcessingTitle;
                        this.LabelStatus.TextColor = Color.FromHex( "#00A4E4" );
                        break;
                }
            }
        }
    }
}
