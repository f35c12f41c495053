/*
 * Android renderer that shows its own DatePickerDialog on click, writes the picked date into a
 * NullableDatePicker element and displays it as day/month/year text. OnElementChanged builds the
 * dialog with this renderer as its listener and stores the element that OnDateSet later writes to.
 */
using System;
using Android.App;
using Android.Content;
using Gardaria.Employee.Notify.Forms.Controls.Pickers.DatePicker;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class DatePickerViewRenderer : DatePickerRenderer, DatePickerDialog.IOnDateSetListener
    {
        private NullableDatePicker _nullableDatePicker;

        public DatePickerViewRenderer(Context context) : base(context) { }

        public void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth)
        {
            // Setting a different value first makes the next assignment count as a change even
            // when the user picks the date already stored.
            _nullableDatePicker.Date = DateTime.Now.AddDays(1);
            // Android months start at zero, so a month of 2 from the dialog becomes 3 here and in
            // the text; the dialog is opened with Now.Month - 1 for the same reason.
            _nullableDatePicker.Date = new DateTime(year, month + 1, dayOfMonth);

            Control.Text = $@"{dayOfMonth}/{month + 1}/{year}";
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                return;
            }

            var datePickerDialog = new DatePickerDialog(Context,
                this,
                DateTime.Now.Year,
                DateTime.Now.Month - 1,
                DateTime.Now.Day);

            Control.Click += (a, b) => datePickerDialog.Show();

            _nullableDatePicker = e.NewElement as NullableDatePicker;
            if (_nullableDatePicker != null && _nullableDatePicker.IsEmpty)
            {
                Control.Text = string.Empty;
            }

            // Removes the native underline and zeroes margins and padding on both the control and
            // the renderer.
            Control.Background = null;
            var param = new Android.Views.ViewGroup.MarginLayoutParams(Control.LayoutParameters);
            param.SetMargins(0, 0, 0, 0);
            LayoutParameters = param;
            Control.LayoutParameters = param;
            Control.SetPadding(0, 0, 0, 0);
            SetPadding(0, 0, 0, 0);
        }
    }
}
