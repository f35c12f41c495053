/*
 * Builds the monthly calendar screen: it inflates the layout, hooks the calendar control's
 * month-change event, fills fixed texts, builds a five-item floating menu and binds controls and
 * menu commands to CalendarViewModel. The last-update label, scheduled-hours label and value,
 * time-zone row and signature icon all bind their visibility to the view model's LastUpdate
 * through the same converter, so they toggle together. LastUpdate is also bound onto this
 * fragment, whose setter refreshes the time-zone text and formats the timestamp. Changing month
 * updates the page title and passes the new month to the view model. FindViews runs before
 * SetTexts and Apply because both need the views it resolves.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using Gardaria.Employee.Droid.Controls;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.Calendar;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.MVVM.Helpers;
using Gardaria.Employee.MVVM.Models.FloatingMenu;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.Calendar.ValueObject.Settings;

namespace Gardaria.Employee.Droid.Fragments.Calendar
{
    using Calendar = Gardaria.Employee.Droid.Resource.Id;

    public class CalendarFragment : BaseFragment
    {
        /// <summary>
        /// Backing field for LastUpdate; it stays null until the binding supplies a value.
        /// </summary>
        DateTime? _lastUpdate;

        /// <summary>
        /// Assigned in CreateView; only the LastUpdate setter writes its text.
        /// </summary>
        TextView _lastUpdateValue;
        CalendarView CalendarControl { get; set; }
        TextView CalendarTimeSettingTextView { get; set; }
        LinearLayout CalendarTimeZoneSettingLayout { get; set; }

        /// <summary>
        /// Fed by the binding to the view model's LastUpdate. Every set refreshes the time-zone
        /// description, even a null one, and writes the timestamp only when a value exists.
        /// </summary>
        public DateTime? LastUpdate
        {
            get
            {
                return _lastUpdate;
            }
            set
            {
                _lastUpdate = value;
                CalendarTimeSettingTextView.Text = CalendarSettings.TimeZone.GetDescription();

                // On null the label's previous text is kept; whether the label is shown is decided
                // by its own visibility binding.
                if (!_lastUpdate.HasValue)
                {
                    return;
                }

                // The pattern gives a two-digit day, month and year, then 24-hour time, with " LT"
                // appended.
                _lastUpdateValue.Text = _lastUpdate.Value.ToString("dd/MM/yy HH:mm") + " LT";
            }
        }

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            AddLoadingOverlay(true);
            var view = inflater.Inflate(Resource.Layout._Module_Calendar, null);
            // The month-change handler is attached before any binding, so each month switch by the
            // user reaches OnSelectedMonthChanged.
            this.CalendarControl = view?.FindViewById<CalendarView>(Calendar.CalendarControl);
            this.CalendarControl.OnSelectedMonthChanged += OnSelectedMonthChanged;

            var showSignatureImageView = view?.FindViewById<SvgImageView>(Calendar.ShowSignatureImageView);
            var refreshImageView = view?.FindViewById<SvgImageButton>(Calendar.RefreshImageView);

            _lastUpdateValue = view?.FindViewById<TextView>(Calendar.LastUpdateValue);
            var scheduledHoursConstantLabel = view?.FindViewById<TextView>(Calendar.ScheduledHoursConstantLabel);
            // Set once from resources rather than bound, because the label text does not depend on
            // view model state.
            scheduledHoursConstantLabel.Text = AppResources.Scheduler_TotalHours_Text;

            var scheduledHoursValue = view?.FindViewById<TextView>(Calendar.ScheduledHoursValue);

            // FindViews must come before SetTitle, SetTexts and Apply: SetTexts and the LastUpdate
            // setter write to CalendarTimeSettingTextView, and a visibility binding targets
            // CalendarTimeZoneSettingLayout.
            this.FindViews(view);
            this.SetTitle();
            this.SetTexts();

            // The menu items are plain objects here; their Command and, for this item, IsVisible
            // are filled in by the bindings below.
            var signFloatingMenuItem = new FloatingMenuItem
            {
                Text = AppResources.Signing,
                ImageName = "checkin_calendar.svg",
                ImageAssembly = "Notify"
            };

            var exportCalendar = new FloatingMenuItem
            {
                Text = AppResources.Calendar_Export,
                ImageName = "scheduler_export.svg",
                ImageAssembly = "Core"
            };

            var exportCalendarPdf = new FloatingMenuItem
            {
                ImageName = "scheduler_pdf_export.svg",
                ImageAssembly = "Core",
                Text = AppResources.Calendar_PDF_Export
            };

            var reportCheckInDelay = new FloatingMenuItem
            {
                ImageName = "scheduler_checkin_delay.svg",
                ImageAssembly = "Core",
                Text = AppResources.Calendar_CheckIn_Delay
            };

            var settingsCalendar = new FloatingMenuItem
            {
                ImageName = "calendar_settings.svg",
                ImageAssembly = "Notify",
                Text = AppResources.Calendar_Configuration
            };

            var floatingMenu = view.FindViewById<FloatingMenuButton>(Calendar.FloatingMenuControl);
            // The list order here is the order in which the items are handed to the menu control.
            floatingMenu.Items = new List<FloatingMenuItem>
            {
                signFloatingMenuItem,
                exportCalendar,
                exportCalendarPdf,
                reportCheckInDelay,
                settingsCalendar
            };

            // Every binding below reads from CalendarViewModel, and none takes effect until Apply.
            var set = this.CreateBindingSet<CalendarFragment, CalendarViewModel>();

            set.Bind(CalendarControl)
                .For(v => v.Days)
                .To(vm => vm.Days);

            set.Bind(CalendarControl)
                .For(v => v.SelectedActivityCommand)
                .To(vm => vm.SelectedActivityCommand);

            set.Bind(CalendarControl)
                .For(v => v.SelectedDayMemosCommand)
                .To(vm => vm.SelectedDayMemosCommand);

            set.Bind(CalendarControl)
                .For(v => v.NavigateToMedicalLeaves)
                .To(vm => vm.NavigateToMedicalLeavesCommand);

            set.Bind(CalendarControl)
                .For(v => v.ActiveMedicalLeave)
                .To(vm => vm.ActiveMedicalLeave);

            set.Bind(CalendarControl)
                .For(v => v.PositionalFlightCancellationRequestCommand)
                .To(vm => vm.PositionalFlightCancellationRequestCommand);

            set.Bind(refreshImageView)
                .For("Click")
                .To(vm => vm.RefreshCalendarCommand);

            // ObjectToBoolValueConverter turns LastUpdate into visibility; four more views reuse
            // this same source and converter.
            set.Bind(_lastUpdateValue)
                .For(v => v.BindVisible())
                .To(vm => vm.LastUpdate)
                .WithConversion<ObjectToBoolValueConverter>();

            // The fragment itself is the target, so LastUpdate goes through the setter above,
            // which formats the label instead of binding its Text directly.
            set.Bind(this)
                .For(v => v.LastUpdate)
                .To(vm => vm.LastUpdate);

            set.Bind(scheduledHoursConstantLabel)
                .For(v => v.BindVisible())
                .To(vm => vm.LastUpdate)
                .WithConversion<ObjectToBoolValueConverter>();

            set.Bind(CalendarTimeZoneSettingLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.LastUpdate)
                .WithConversion<ObjectToBoolValueConverter>();

            set.Bind(scheduledHoursValue)
                .For(v => v.BindVisible())
                .To(vm => vm.LastUpdate)
                .WithConversion<ObjectToBoolValueConverter>();

            // Only the scheduled-hours text comes from ScheduledHours; its visibility still
            // follows LastUpdate.
            set.Bind(scheduledHoursValue)
               .For(v => v.Text)
                .To(vm => vm.ScheduledHours);

            set.Bind(showSignatureImageView)
                .For(v => v.BindVisible())
                .To(vm => vm.LastUpdate)
                .WithConversion<ObjectToBoolValueConverter>();

            set.Bind(signFloatingMenuItem)
                .For(v => v.Command)
                .To(vm => vm.SignCommand);

            // The sign item's visibility follows ShowSignature, whereas the signature icon in the
            // header follows LastUpdate.
            set.Bind(signFloatingMenuItem)
                .For(v => v.IsVisible)
                .To(vm => vm.ShowSignature);

            set.Bind(exportCalendar)
                .For(v => v.Command)
                .To(vm => vm.ExportCalendarCommand);

            set.Bind(exportCalendarPdf)
                .For(v => v.Command)
                .To(vm => vm.ExportCalendarToPdfCommand);

            set.Bind(reportCheckInDelay)
                .For(v => v.Command)
                .To(vm => vm.NavigateToReportCheckInDelayCommand);

            set.Bind(settingsCalendar)
                .For(v => v.Command)
                .To(vm => vm.NavigateToCalendarSettingsCommand);

            set.Apply();

            return view;
        }

        /// <summary>
        /// The title is refreshed first, then the view model gets SelectedMonth; if ViewModel is
        /// not a CalendarViewModel the cast gives null and the command is skipped.
        /// </summary>
        private void OnSelectedMonthChanged(object sender, EventArgs e)
        {
            this.SetTitle();
            (this.ViewModel as CalendarViewModel)?.OnMonthChangeCommand.Execute(this.CalendarControl.SelectedMonth);
        }

        /// <summary>
        /// Writes the month name to the current page title with its first letter capitalized. A
        /// Spanish UI culture gets Spanish month names and every other culture gets invariant
        /// names, so "marzo" becomes "Marzo" and other cultures see "March".
        /// </summary>
        private void SetTitle()
        {
            var page = NavigationHelper.CurrentFormsPage();
            page.Title = this.CalendarControl.SelectedMonth.ToString("MMMM", System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName != "es" ? System.Globalization.CultureInfo.InvariantCulture : System.Globalization.CultureInfo.CurrentUICulture).FirstLetterToUpper();
        }

        /// <summary>
        /// Resolves the views used outside CreateView's locals; a null view leaves both properties
        /// null.
        /// </summary>
        protected override void FindViews(View view)
        {
            CalendarTimeSettingTextView = view?.FindViewById<TextView>(Calendar.CalendarSettingTextView);
            CalendarTimeZoneSettingLayout = view?.FindViewById<LinearLayout>(Calendar.CalendarTimeSettingLayout);
        }

        /// <summary>
        /// Shows the configured time-zone description; the LastUpdate setter refreshes the same
        /// text on each change.
        /// </summary>
        protected override void SetTexts()
        {
            CalendarTimeSettingTextView.Text = CalendarSettings.TimeZone.GetDescription();
        }
    }
}
