/*
 * Material text field that takes a date from a dialog instead of typed input. A tap opens a
 * DatePickerFragment seeded with the current selection and the Min/Max bounds. When that fragment
 * is destroyed, CloseDatePicker copies its chosen date, with the time stripped, into DateSelected.
 * DateSelected raises OnDatePropertyChanged and writes the formatted text, and setting either
 * bound clears a selection that falls outside it.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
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
    public class DatePickerMaterialField : MaterialEditText
    {
        private DateTime? _dateSelected;
        private DateTime? _maxDateTime;
        private DateTime? _minDateTime;

        public DateTime? MaxDateTime
        {
            get => _maxDateTime;
            set
            {
                _maxDateTime = value;
                // The bound is applied only when both it and a selection exist, so a null bound
                // leaves the selection alone. The comparison is strict, so a selection equal to
                // the bound is kept.
                if (_maxDateTime.HasValue && DateSelected.HasValue)
                {
                    if (_maxDateTime < DateSelected)
                    {
                        // Clearing goes through the DateSelected setter, so listeners are notified
                        // and the text is emptied.
                        DateSelected = null;
                    }
                }
            }
        }

        public DateTime? MinDateTime
        {
            get => _minDateTime;
            set
            {
                _minDateTime = value;
                if (_minDateTime.HasValue && DateSelected.HasValue)
                {
                    if (_minDateTime > DateSelected)
                    {
                        DateSelected = null;
                    }
                }
            }
        }

        public DatePickerMaterialField()
        {
            InitializeControl();
        }

        /// <summary>
        /// This JNI handle constructor skips InitializeControl, so a view built this way gets no
        /// click handler, input type or icon.
        /// </summary>
        public DatePickerMaterialField(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        public DatePickerMaterialField(Context context, IAttributeSet set) : base(context, set)
        {
            InitializeControl();
        }

        public DatePickerMaterialField(Context context, IAttributeSet set, int defStyleAttr) : base(context, set,
            defStyleAttr)
        {
            InitializeControl();
        }

        private void InitializeControl()
        {
            // A non-focusable view never opens the keyboard, but it still raises Click, so the
            // dialog is the only way to enter a date.
            EditText.Focusable = false;
            EditText.Clickable = true;
            EditText.InputType = InputTypes.ClassDatetime;
            // Removing the handler before adding it keeps a single subscription if
            // InitializeControl runs more than once.
            EditText.Click -= ShowDateDialog;
            EditText.Click += ShowDateDialog;

            LoadImage();
        }

        public DateTime? DateSelected
        {
            get => _dateSelected;
            set
            {
                _dateSelected = value;
                // This fires before Text is updated, so a handler that reads Text sees the
                // previous value. It also fires when the same value is assigned again.
                OnDatePropertyChanged?.Invoke(this, null);
                if (_dateSelected.HasValue)
                {
                    // In a .NET custom format the '/' is the culture's date separator, so the
                    // shown separator follows the current culture.
                    Text = _dateSelected.Value.ToString("dd/MM/yyyy");
                }
                else
                {
                    Text = string.Empty;
                }
            }
        }

        public event EventHandler OnDatePropertyChanged;

        /// <summary>
        /// The constructor does not wait for this async void method, so the calendar icon appears
        /// only once the 19x19 SVG rendering completes.
        /// </summary>
        private async void LoadImage()
        {
            SelfDisposingBitmapDrawable bitmap = (await ImageService.Instance
                                                                .LoadFileFromAssembly(ResourceAssembly.NotifyDroid, "icon_calendar.svg")
                                                                .WithCustomDataResolver(new SvgDataResolver(19, 19)).AsBitmapDrawableAsync());

            // The four arguments are start, top, end and bottom, so the icon sits at the end of
            // the field and the other slots are cleared.
            EditText.SetCompoundDrawablesWithIntrinsicBounds(null, null, bitmap, null);
        }

        private void ShowDateDialog(object sender, EventArgs e)
        {
            // A new fragment is built on every tap with the current values, so bounds changed
            // since the last tap apply to the next dialog.
            var fragment = new DatePickerFragment(DateSelected, MaxDateTime, MinDateTime);
            fragment.DestroyCalled -= CloseDatePicker;
            fragment.DestroyCalled += CloseDatePicker;
            // Precondition: the current activity must be an MvxFormsApplicationActivity, because
            // its SupportFragmentManager hosts the dialog under the "datePicker" tag.
            fragment.Show((Platform.CurrentActivity as MvxFormsApplicationActivity).SupportFragmentManager, "datePicker");
        }

        private void CloseDatePicker(object sender, EventArgs e)
        {
            DatePickerFragment datePickerFragment = sender as DatePickerFragment;
            // If the dialog closes without a choice, DateSelected and the text are left as they
            // were.
            if (!datePickerFragment.DateTimeSelected.HasValue)
            {
                return;
            }

            DateSelected = datePickerFragment.DateTimeSelected.Value.Date;
        }
    }
}
