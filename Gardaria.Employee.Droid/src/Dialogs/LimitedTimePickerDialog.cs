/*
 * Bottom sheet time picker whose hour and minute wheels are bounded by limits copied from a
 * TimeMaterialTextField. The wheels start at the field's selected time, or at the current local
 * time when the field asks for that and has none. OK returns the chosen hours and minutes as a
 * TimeSpan through the callback, and the cancel button returns null. When LastHourHasNoMinutes is
 * set, OnValueChange locks the minutes wheel to MinMinutes whenever the hour wheel sits on
 * MaxHour.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android;
using System;
using Gardaria.Employee.Droid.Controls;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Dialogs.Base;

namespace Gardaria.Employee.Droid.Dialogs
{
    public class LimitedTimePickerDialog : BaseBottomSheetDialog, NumberPicker.IOnValueChangeListener
    {
        /// <summary>
        /// Callback that receives the selected time
        /// </summary>
        private readonly Action<TimeSpan?> _onDestroy;

        /// <summary>
        /// Hours picker
        /// </summary>
        public NumberPicker HoursPicker { get; private set; }

        /// <summary>
        /// Minute picker
        /// </summary>
        public NumberPicker MinsPicker { get; private set; }

        /// <summary>
        /// When true, picking MaxHour leaves only MinMinutes selectable, so MaxHour:MinMinutes is
        /// the latest time.
        /// </summary>
        public bool LastHourHasNoMinutes { get; set; }

        /// <summary>
        /// Minimum hour that can be selected
        /// </summary>
        public int MinHour { get; set; }

        /// <summary>
        /// Maximum hour that can be selected
        /// </summary>
        public int MaxHour { get; set; }

        /// <summary>
        /// Minimum minutes that can be selected
        /// </summary>
        public int MinMinutes { get; set; }

        /// <summary>
        /// Maximum minutes that can be selected
        /// </summary>
        public int MaxMinutes { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="onDestroy">Callback when picker is dismissed</param>
        /// <param name="theme">Dialog theme</param>
        /// <param name="control">Time field that holds the limits and the current value</param>
        public LimitedTimePickerDialog(Context context, Action<TimeSpan?> onDestroy, int theme, TimeMaterialTextField control) : base(context, theme)
        {
            _onDestroy = onDestroy;

            MaxHour = control.MaxHours;
            MinHour = control.MinHours;
            MinMinutes = control.MinMinutes;
            MaxMinutes = control.MaxMinutes;
            LastHourHasNoMinutes = control.LastHourHasNoMinutes;

            var view = LayoutInflater.Inflate(Resource.Layout.dialog_timepicker, null);

            SetContentView(view);

            HoursPicker = view.FindViewById<NumberPicker>(Resource.Id.hoursPicker);
            HoursPicker.MinValue = MinHour;
            HoursPicker.MaxValue = MaxHour;
            // The dialog handles its own hour wheel changes to apply the last-hour rule.
            HoursPicker.SetOnValueChangedListener(this);

            MinsPicker = view.FindViewById<NumberPicker>(Resource.Id.minsPicker);
            MinsPicker.MinValue = MinMinutes;
            MinsPicker.MaxValue = MaxMinutes;

            // Used only when the field has no selected time and asks for the current time as its
            // default.
            if (control.TimeNowAsDefaultHour && !control.TimeSelected.HasValue)
            {
                var now = DateTime.Now.TimeOfDay;
                HoursPicker.Value = now.Hours;
                MinsPicker.Value = now.Minutes;
            }
            if (control.TimeSelected.HasValue)
            {
                HoursPicker.Value = control.TimeSelected.Value.Hours;
                MinsPicker.Value = control.TimeSelected.Value.Minutes;
            }

            // Called directly so the last-hour rule also holds for the starting hour, not only
            // after the user turns the wheel.
            OnValueChange(HoursPicker, HoursPicker.Value, HoursPicker.Value);

            var confirmText = view.FindViewById<TextView>(Resource.Id.titleTxtView);
            confirmText.Text = "OK";

            var cancelButton = view.FindViewById<SvgImageButton>(Resource.Id.cancelButton);

            confirmText.Click -= ConfirmClick;
            confirmText.Click += ConfirmClick;

            cancelButton.Click -= CancelClick;
            cancelButton.Click += CancelClick;

            // Back presses and outside taps do not close the dialog; closing goes through the two
            // buttons here.
            SetCancelable(false);

            // Applies at construction the same hidden-bar flags that the base Show sets.
            Window.DecorView.SystemUiVisibility
                            = (StatusBarVisibility)(SystemUiFlags.ImmersiveSticky
                                                    | SystemUiFlags.LayoutHideNavigation
                                                    | SystemUiFlags.LayoutStable
                                                    | SystemUiFlags.Fullscreen
                                                    | SystemUiFlags.HideNavigation
                                                    | SystemUiFlags.LowProfile);
        }

        /// <summary>
        /// Close dialog and return null
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event args</param>
        private void CancelClick(object sender, EventArgs e)
        {
            // Reports null before dismissing, so the caller sees a cancel rather than a time.
            _onDestroy(null);
            Dismiss();
        }

        /// <summary>
        /// Confirm dialog and return time selected
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event args</param>
        private void ConfirmClick(object sender, EventArgs e)
        {
            // Seconds are always 0: hour 9 and minute 30 give 09:30:00.
            var result = new TimeSpan(HoursPicker.Value, MinsPicker.Value, 0);

            _onDestroy(result);

            Dismiss();
        }

        public void OnValueChange(NumberPicker picker, int oldVal, int newVal)
        {
            // Without the rule, the minutes range stays as set at construction.
            if (!LastHourHasNoMinutes)
            {
                return;
            }

            // Example with MaxHour 20, MinMinutes 0 and MaxMinutes 59: turning to 20 leaves only
            // 20:00, and turning back to 19 restores minutes 0 to 59.
            if (newVal == MaxHour)
            {
                MinsPicker.Value = 0;
                MinsPicker.MinValue = MinMinutes;
                MinsPicker.MaxValue = MinMinutes;
            }
            else
            {
                MinsPicker.MinValue = MinMinutes;
                MinsPicker.MaxValue = MaxMinutes;
            }
        }
    }
}
