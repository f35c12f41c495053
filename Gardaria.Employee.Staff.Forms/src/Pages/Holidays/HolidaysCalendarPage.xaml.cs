/*
 * Code-behind for a holiday calendar page that shows one month per list row and keeps a
 * CalendarSelectHelper in step with the view model. When the view model changes CalendarsList,
 * FestiveDaysList, FirstDayAvailable or ConfirmedHolidays, the handler copies the new value to the
 * list or the helper. Event handlers are attached in OnAppearing and detached in OnDisappearing,
 * so they only run while the page is shown.
 */
using System;
using System.ComponentModel;
using Gardaria.Employee.Staff.Forms.Controls.Calendar.Helpers;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Holidays;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Holidays
{
    public partial class HolidaysCalendarPage : BaseStaffPage
    {
        /// <summary>
        /// Created in the constructor, before any binding context change, because
        /// OnBindingContextChanged and the property handler write to it.
        /// </summary>
        public CalendarSelectHelper CalendarSelectHelper { get; set; }
        public HolidaysCalendarPage()
        {

            InitializeNavigationPageProperties();
            InitializeComponent();
            CalendarSelectHelper = new CalendarSelectHelper();
            // Each row of the list is a month, built by LoadDataTemplate.
            HolidaysCalendarListView.ItemTemplate = new DataTemplate(LoadDataTemplate);

            // The reminder card fades in over 500 ms, stays for 8 s, then fades out over 500 ms,
            // about 9 s in all.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await ReminderCard.FadeTo(1, 500);
                await System.Threading.Tasks.Task.Delay(8000);
                await ReminderCard.FadeTo(0, 500);
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            HolidaysCalendarListView.ItemSelected += CalendarListView_ItemSelected;
            HolidaysCalendarListView.ItemAppearing += CalendarListView_ItemAppearing;
            (BindingContext.DataContext as HolidaysCalendarViewModel).PropertyChanged -= ViewModel_PropertyChanged;
            (BindingContext.DataContext as HolidaysCalendarViewModel).PropertyChanged += ViewModel_PropertyChanged;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            (BindingContext.DataContext as HolidaysCalendarViewModel).PropertyChanged += ViewModel_PropertyChanged;

            // Caps the helper at two selected days.
            CalendarSelectHelper.MaxSelectNumber = 2;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext.DataContext as HolidaysCalendarViewModel).PropertyChanged -= ViewModel_PropertyChanged;
            HolidaysCalendarListView.ItemSelected -= CalendarListView_ItemSelected;
            HolidaysCalendarListView.ItemAppearing -= CalendarListView_ItemAppearing;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HolidaysCalendarViewModel viewModel = (BindingContext.DataContext as HolidaysCalendarViewModel);
            // A null or empty list is ignored, so the list keeps the last non-empty months it was
            // given.
            if (e.PropertyName == "CalendarsList" && viewModel.CalendarsList != null && viewModel.CalendarsList.Count > 0)
            {
                this.HolidaysCalendarListView.ItemsSource = viewModel.CalendarsList;
            }

            if (e.PropertyName == "FestiveDaysList" && viewModel.FestiveDaysList != null && viewModel.FestiveDaysList.Count > 0)
            {
                this.CalendarSelectHelper.FestiveDays = viewModel.FestiveDaysList;
            }

            // Copied with no null or empty check, unlike the other three properties.
            if (e.PropertyName == "FirstDayAvailable")
            {
                this.CalendarSelectHelper.FirstHolidayDayAvailable = viewModel.FirstDayAvailable;
            }

            if (e.PropertyName == "ConfirmedHolidays" && viewModel.ConfirmedHolidays != null && viewModel.ConfirmedHolidays.Count > 0)
            {
                this.CalendarSelectHelper.ConfirmedHolidays = viewModel.ConfirmedHolidays;
            }
        }

        private void CalendarListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection right away stops a tapped month row from staying highlighted.
            HolidaysCalendarListView.SelectedItem = null;
        }

        private void CalendarListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {

        }
    }
}
