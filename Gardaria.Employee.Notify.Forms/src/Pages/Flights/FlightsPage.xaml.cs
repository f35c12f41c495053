/*
 * Code-behind for a flights page. On first appearance it builds a date field ranging from a year
 * before to a year after today and adds it to the layout. A date picked there comes back through
 * Result into the view model's FlightDate. Each time the page appears it subscribes to "Error"
 * messages from FlightsViewModel and shows them as alerts, and it unsubscribes when the page
 * disappears.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.Controls.Pickers.DatePicker;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Gardaria.Employee.Notify.Forms.Pages.Flights
{
    public partial class FlightsPage : DropDownPage
    {
        private readonly IMessagingCenterService _messaging;

        public FlightsPage()
        {
            InitializeComponent();
            _messaging = MvvmCross.Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        /// <summary>
        /// Set to false after the first appearance, so later appearances do not add another date
        /// field to myCustomDate.
        /// </summary>
        private bool _firstLoad = true;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_firstLoad)
            {
                _firstLoad = false;

                FieldControlBase myElement = new FieldControlBase();
                // The field starts at today's date in DateEuropeanFormat and reports each pick to
                // Result.
                myElement = DatePickerView.CreateElement("", "",
                    DateTime.Now.ToString(Gardaria.Employee.Notify.Resources.AppResources.DateEuropeanFormat),
                    DateTime.Now.AddYears(-1), DateTime.Now.AddYears(1), false, Result);
                myElement.Margin = new Thickness(-10, -12, 0, 0);

                // On iOS, the picker's value updates only when the user finishes selecting, not
                // while scrolling.
                myPicker.On<iOS>().SetUpdateMode(UpdateMode.WhenFinished); //iOS
                myCustomDate.Children.Add(myElement);
            }
            // Unsubscribing before subscribing keeps one handler registered if the page appears
            // twice without disappearing in between.
            UnsubscribeFromMessages();
            SubscribeToMessages();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            UnsubscribeFromMessages();
        }

        /// <summary>
        /// The date must match DateTimeDefaultFormat, because ParseExact throws FormatException on
        /// any other text.
        /// </summary>
        public void Result(string date, string questionId)
        {
            if (this.ViewModel != null)
            {
                (this.ViewModel as FlightsViewModel).FlightDate = DateTime.ParseExact(date, AppResources.DateTimeDefaultFormat, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Stores the chosen filter text and makes the filter visible, but only when a view model
        /// is attached.
        /// </summary>
        public void ResultFilter(String FilterOPT, string questionId)
        {
            if (this.ViewModel != null)
            {
                (this.ViewModel as FlightsViewModel).filter.Filter = FilterOPT;
                (this.ViewModel as FlightsViewModel).ShowFilter = true;
            }
        }

        #region Private Methods

        private void SubscribeToMessages()
        {
            _messaging.Subscribe<FlightsViewModel, string>(this, "Error", (obj, s) =>
            { DisplayAlert("Error", s, "OK"); }, (FlightsViewModel) null);
        }

        private void UnsubscribeFromMessages()
        {
            // Uses the same type arguments and "Error" key as Subscribe, so it removes that
            // handler.
            _messaging.Unsubscribe<FlightsViewModel, string>(this, "Error");
        }

        #endregion
    }
}
