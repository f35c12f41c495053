/*
 * Text field that takes a time of day from a LimitedTimePickerDialog instead of typed input. A tap
 * builds the dialog with the view's context and the field itself as arguments. CloseTimePicker
 * ignores a null result; otherwise it stores the time in TimeSelected, which shows it as hours and
 * minutes and clears Errors, and then raises OnTimePropertyChanged.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Drawables;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Work;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Droid.Dialogs;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Extensions;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts
{
    public class TimeMaterialTextField : MaterialEditText
    {
        private TimeSpan? _timeSelected;

        public TimeSpan? TimeSelected
        {
            get => _timeSelected;
            set
            {
                _timeSelected = value;
                // Assigning null returns early, so the previous text and errors stay as they were.
                if (!_timeSelected.HasValue) return;
                // For a TimeSpan, hh is the hours component only. For example, 9 h 5 min gives
                // "09:05", and 1 day 2 h gives "02:00".
                Text = _timeSelected.Value.ToString(@"hh\:mm");
                // Choosing a time clears any error shown by the base field.
                Errors = null;
            }
        }

        /// <summary>
        /// The defaults give a full-day range of 00:00 to 23:59. The Min values start at 0.
        /// </summary>
        public int MaxHours { get; set; } = 23;
        public int MaxMinutes { get; set; } = 59;
        public int MinHours { get; set; }
        public int MinMinutes { get; set; }

        public bool LastHourHasNoMinutes { get; set; }
        public bool TimeNowAsDefaultHour { get; set; }
        public event EventHandler OnTimePropertyChanged;

        public TimeMaterialTextField()
        {
            InitializeControl();
        }

        public TimeMaterialTextField(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        public TimeMaterialTextField(Context context, IAttributeSet set) : base(context, set)
        {
            InitializeControl();
        }

        public TimeMaterialTextField(Context context, IAttributeSet set, int style) : base(context, set, style)
        {
            InitializeControl();
        }

        private void InitializeControl()
        {
            // With focus off, no keyboard opens, and Click still fires to open the dialog.
            EditText.Focusable = false;
            EditText.Clickable = true;
            EditText.InputType = Android.Text.InputTypes.ClassDatetime;
            EditText.Click -= ShowTimeDialog;
            EditText.Click += ShowTimeDialog;

            LoadImage();
        }

        private async void LoadImage()
        {
            // The constructor does not wait for this load, and the 19x19 clock icon fills the end
            // slot once rendering completes.
            SelfDisposingBitmapDrawable bitmap =
                (await ImageService.Instance
                                   .LoadFileFromAssembly(ResourceAssembly.NotifyDroid, "time_control_clock.svg")
                                   .WithCustomDataResolver(new SvgDataResolver(19, 19))
                                   .AsBitmapDrawableAsync());

            EditText.SetCompoundDrawablesWithIntrinsicBounds(null, null, bitmap, null);
        }

        private void ShowTimeDialog(object sender, EventArgs e)
        {
            // The dialog uses the view's own Context rather than Platform.CurrentActivity, and a
            // new dialog is created on each tap.
            LimitedTimePickerDialog clockPicker =
                new LimitedTimePickerDialog(Context, CloseTimePicker, Resource.Style.my_dialog, this);

            clockPicker.Show();
        }

        private void CloseTimePicker(TimeSpan? time)
        {
            if (!time.HasValue)
            {
                return;
            }

            TimeSelected = time;
            // The sender is the selected TimeSpan? rather than the control. The args carry the
            // time's Ticks as the total time with a delta of 0. This event is raised only here,
            // not when TimeSelected is set from code.
            OnTimePropertyChanged?.Invoke(TimeSelected, new Android.Animation.TimeAnimator.TimeEventArgs(null, time.Value.Ticks, 0));
        }
    }
}
