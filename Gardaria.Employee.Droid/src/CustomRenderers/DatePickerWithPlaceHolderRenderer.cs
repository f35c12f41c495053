/*
 * Shows a DatePickerCustom on Android as borderless text that holds either the formatted nullable
 * date or a placeholder, and lets a date be picked from a themed dialog. The renderer itself is
 * the dialog's listener. The dialog opens on the current NullableDate or on today. OnDateSet
 * writes the picked date back to the element and clears its focus, and the resulting NullableDate
 * change refreshes the shown text. Text alignment is mapped to Android gravity once, when the
 * element is attached.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Gardaria.Employee.Droid.CustomRenderers;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using DatePicker=Xamarin.Forms.DatePicker;
using TextAlignment = Xamarin.Forms.TextAlignment;
[assembly: ExportRenderer(typeof(DatePickerCustom), typeof(DatePickerWithPlaceHolderRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class DatePickerWithPlaceHolderRenderer : DatePickerRenderer, DatePickerDialog.IOnDateSetListener
    {
        private DatePickerDialog datePickerDialog;
        readonly DateTime minDate = DateTime.MinValue.AddYears(1969);

        public DatePickerWithPlaceHolderRenderer(Context context) : base(context)
        {
        }

        public void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth)
        {
            if (Element is DatePickerCustom element)
            {
                // Android's month is zero-based, so month 0 becomes January; the matching minus
                // one is applied when the dialog is created.
                element.NullableDate = new DateTime(year, month + 1, dayOfMonth);
                ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);

            if (Control == null) return;

            if (e.NewElement is DatePickerCustom element)
            {
                Control.Gravity = CalculateGravity(element);
                UpdateTextAndDate();
            }

            Control.Background = null; // to remove underline

            // The current layout parameters are copied into margin parameters with zero margins
            // and applied to both the renderer and the control. Padding is cleared on both, so the
            // text sits flush with the element's bounds.
            var layout = new ViewGroup.MarginLayoutParams(Control.LayoutParameters);
            layout.SetMargins(0, 0, 0, 0);

            LayoutParameters = layout;
            Control.LayoutParameters = layout;
            Control.SetPadding(0, 0, 0, 0);
            SetPadding(0, 0, 0, 0);
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == nameof(DatePickerCustom.NullableDate) && Element is DatePickerCustom datePicker)
            {
                UpdateTextAndDate();
            }
        }

        private void UpdateTextAndDate()
        {
            var element = (DatePickerCustom)Element;
            // A null NullableDate shows the Placeholder; otherwise the date is formatted with the
            // element's Format string.
            Control.Text = element.NullableDate != null ? ((DateTime)element.NullableDate).ToString(element.Format) : element.Placeholder;
        }

        protected override DatePickerDialog CreateDatePickerDialog(int year, int month, int day)
        {
            var element = (DatePickerCustom)Element;

            // The dialog's starting date comes from NullableDate rather than from the year, month
            // and day arguments, with each part falling back to today's value. The dialog uses the
            // DatePickerDialogTheme style and takes this renderer as its listener.
            datePickerDialog = new DatePickerDialog(Context, Resource.Style.DatePickerDialogTheme, this, element.NullableDate?.Year ?? DateTime.Now.Year, (element.NullableDate?.Month - 1 ) ?? DateTime.Now.Month - 1, element.NullableDate?.Day ?? DateTime.Now.Day);
            return datePickerDialog;
        }

        /// <summary>
        /// Combines one horizontal and one vertical flag, and any other alignment falls back to
        /// centering; for example, End horizontally and Start vertically give Right | Top.
        /// </summary>
        GravityFlags CalculateGravity(DatePickerCustom element)
        {
            GravityFlags xAndroidGravity;
            GravityFlags yAndroidGravity;

            switch (element.DateHorizontalTextAlignment)
            {
                case TextAlignment.Start:
                    xAndroidGravity = GravityFlags.Left;
                    break;
                case TextAlignment.Center:
                    xAndroidGravity = GravityFlags.Center;
                    break;
                case TextAlignment.End:
                    xAndroidGravity = GravityFlags.Right;
                    break;
                default:
                    xAndroidGravity = GravityFlags.Center;
                    break;
            }

            switch (element.DateVerticalTextAlignment)
            {
                case TextAlignment.Start:
                    yAndroidGravity = GravityFlags.Top;
                    break;
                case TextAlignment.Center:
                    yAndroidGravity = GravityFlags.CenterVertical;
                    break;
                case TextAlignment.End:
                    yAndroidGravity = GravityFlags.Bottom;
                    break;
                default:
                    yAndroidGravity = GravityFlags.CenterVertical;
                    break;
            }

            return xAndroidGravity | yAndroidGravity;
        }
    }
}
