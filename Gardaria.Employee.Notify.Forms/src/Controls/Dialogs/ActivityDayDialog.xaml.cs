/*
 * Shows a popup list of activities; picking one closes the popup and passes the chosen activity to
 * the callback given at construction, and the list's height is reset to fit its rows whenever its
 * item source is replaced.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using System.ComponentModel;
using MvvmCross.Binding.Extensions;

namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
    public partial class ActivityDayDialog : Gardaria.Employee.Forms.Controls.Modals.Base.BaseModal
    {
        private Action<Activity> _navigateToEvent;

        public Boolean HasErrors { get; set; }

        public ActivityDayDialog(Action<Activity> navigateToEvent)
        {
            _navigateToEvent = navigateToEvent;
            InitializeComponent();

            // Removing before adding keeps each handler attached once.
            EventList.PropertyChanged -= ListViewPropertyChanged;
            EventList.PropertyChanged += ListViewPropertyChanged;

            EventList.ItemSelected -= EventSelectedItem;
            EventList.ItemSelected += EventSelectedItem;
        }

        private async void EventSelectedItem(object sender, SelectedItemChangedEventArgs e)
        {
            // The popup is closed, with animation, before the callback runs.
            await PopupNavigation.Instance.PopAsync(true);
            _navigateToEvent.Invoke(e.SelectedItem as Activity);
        }

        private void ListViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "ItemsSource")
                return;

            int itemsCount = (sender as ListView).ItemsSource.Count();
            // Example: 4 items at RowHeight 50 request a height of 200.
            EventList.HeightRequest = itemsCount * EventList.RowHeight;
        }
    }
}
