/*
 * Shows the detail page for a holiday request and exposes fixed SVG file names as read-only
 * properties. It listens to the view model's PropertyChanged events while the page is bound or
 * showing. When AddedToCalendar changes, it fades the reminder container inside addToCalendarView
 * in or out.
 */
using System.ComponentModel;
using MvvmCross.Base;
using MvvmCross.Navigation.EventArguments;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Holidays;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Holidays
{
    public partial class HolidaysDetailPage : BaseStaffPage
    {
        public HolidaysDetailPage() : base()
        {
            // Runs the base navigation setup before InitializeComponent builds the XAML-defined
            // elements.
            base.InitializeNavigationPageProperties();

            InitializeComponent();
        }

        /// <summary>
        /// Each image property returns a constant file name, so it never needs change notification.
        /// </summary>
        public string RequestDays => "beach_access_black_18_dp.svg";

        public string CalendarImage => "calendar-carrousel.svg";

        public string CreatedDate => "icon_ticket.svg";

        public string ManagerComments => "comentario_manager.svg";

        public string Comments => "comentario_normal.svg";

        public string BackButton => "menu-back.svg";

        public string ForwardImage => "forward-booking.svg";

        /// <summary>
        /// The handler is attached each time the binding context changes and reattached on appearing,
        /// but detached only on disappearing, so a page that is rebound may subscribe more than once.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            (base.BindingContext.DataContext as HolidaysDetailViewModel).PropertyChanged += ViewModel_PropertyChanged;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var viewModel = base.BindingContext.DataContext as HolidaysDetailViewModel;
            // Removing first means this step cannot add a second copy if the handler is already
            // attached once; removing a handler that is not attached does nothing.
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (base.BindingContext.DataContext as HolidaysDetailViewModel).PropertyChanged -= ViewModel_PropertyChanged;
        }

        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // VM is null if the binding context's data context is another view model type.
            var VM = base.BindingContext.DataContext as HolidaysDetailViewModel;
            // Changes to any other property are ignored.
            if (e.PropertyName == nameof(HolidaysDetailViewModel.AddedToCalendar))
            {
                if (VM.AddedToCalendar)
                {
                    // Fades to full opacity over 1000 ms; the returned task is not awaited, so the
                    // handler returns at once.
                    addToCalendarView.ReminderContainer.FadeTo(1, 1000U, Easing.CubicInOut);
                }
                else
                {
                    // Fading to 0 only changes Opacity, so the container keeps its place in the
                    // layout.
                    addToCalendarView.ReminderContainer.FadeTo(0, 1000U, Easing.CubicInOut);
                }
            }
        }
    }
}
