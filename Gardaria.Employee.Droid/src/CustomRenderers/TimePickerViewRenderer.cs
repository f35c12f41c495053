/*
 * Shows a NullableTimePicker on Android as borderless text that opens a 24-hour TimePickerDialog
 * when tapped, with this renderer as the dialog's listener. A picked time is written to the text,
 * to the element, and to a TimePickerView two levels up when there is one. An empty picker starts
 * with blank text.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Gardaria.Employee.Droid.CustomRenderers;
using Gardaria.Employee.Notify.Forms.Controls.Pickers.TimePicker;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TimePicker=Xamarin.Forms.TimePicker;
[assembly: ExportRenderer(typeof(Gardaria.Employee.Notify.Forms.Controls.Pickers.TimePicker.NullableTimePicker), typeof(TimePickerViewRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class TimePickerViewRenderer : TimePickerRenderer, TimePickerDialog.IOnTimeSetListener
    {
        private NullableTimePicker _nullableTimePicker;

        public TimePickerViewRenderer(Context context) : base(context)
        {
        }

        void TimePickerDialog.IOnTimeSetListener.OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute)
        {
            // Minutes are zero-padded here, so 9:05 shows as "9:05".
            Control.Text = string.Format("{0}:{1:00}", hourOfDay, minute);

            // The picker's grandparent receives the time only when it is a TimePickerView, and the
            // seconds are always zero.
            if (_nullableTimePicker.Parent.Parent is TimePickerView parent)
                parent.Time = new TimeSpan(hourOfDay, minute, 0);

            // Setting a different value first makes the final assignment count as a change, so
            // listeners fire even when the same time is picked again.
            _nullableTimePicker.Time = new TimeSpan(hourOfDay, minute, 59);
            _nullableTimePicker.Time = new TimeSpan(hourOfDay, minute, 0);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);

            if (Control == null) return;

            var timePickerDialog = new TimePickerDialog(Context, this, DateTime.Today.Hour, DateTime.Today.Minute, true);

            // The dialog is created once per attached element and reused for every tap.
            Control.Click += (a, b) => {
                timePickerDialog.Show();
            };

            _nullableTimePicker = e.NewElement as NullableTimePicker;
            if (_nullableTimePicker != null && _nullableTimePicker.IsEmpty)
                Control.Text = string.Empty;

            Control.Background = null; // to remove underline

            var layout = new ViewGroup.MarginLayoutParams(Control.LayoutParameters);
            layout.SetMargins(0, 0, 0, 0);

            LayoutParameters = layout;
            Control.LayoutParameters = layout;
            Control.SetPadding(0, 0, 0, 0);
            SetPadding(0, 0, 0, 0);
        }
    }
}
