/*
 * Time picker renderer that shows placeholder text when a TimePickerCustom has no time and aligns
 * its text by the element's alignment properties. It strips the native field's background, margins
 * and padding. The text is set on attach and whenever NullableTime changes. The time dialog uses a
 * fixed theme and a 24-hour clock, with this renderer as its time-set listener.
 */
using Android.App;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Droid.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.OS;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class TimePickerWithPlaceHolderRenderer :
        TimePickerRenderer, TimePickerDialog.IOnTimeSetListener
    {
        /// <summary>
        /// Holds the most recently created dialog.
        /// </summary>
        TimePickerDialog datePickerDialog;

        public TimePickerWithPlaceHolderRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);

            if (Control == null) return;
            // Padding is zeroed here and again after the background and layout parameters are
            // replaced.
            Control.SetPadding(0, 0, 0, 0);

            // Gravity and text are set only for TimePickerCustom elements; a plain TimePicker
            // keeps the base renderer's text.
            if (e.NewElement is TimePickerCustom element)
            {
                Control.Gravity = CalculateGravity(element);
                UpdateTextAndTime();

            }
            // A null background removes the native field's default drawable.
            Control.Background = null;

            // Copies the control's current margin parameters and zeroes them. The same object is
            // then given to both the renderer and the control.
            global::Android.Views.ViewGroup.MarginLayoutParams layoutParams = new global::Android.Views.ViewGroup.MarginLayoutParams(Control.LayoutParameters);
            layoutParams.SetMargins(0, 0, 0, 0);
            this.LayoutParameters = layoutParams;
            Control.LayoutParameters = layoutParams;
            Control.SetPadding(0, 0, 0, 0);
            this.SetPadding(0, 0, 0, 0);
        }

        protected override void OnElementPropertyChanged(object sender,
          System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only NullableTime changes refresh the text here.
            if (e.PropertyName == TimePickerCustom.NullableTimeProperty.PropertyName && Element is TimePickerCustom element)
            {
                UpdateTextAndTime();
            }
            
        }

        private void UpdateTextAndTime()
        {
            var element = Element as TimePickerCustom;
            var time = element.NullableTime;
            // A null time shows the placeholder. Otherwise the TimeSpan is formatted with the
            // element's Format: 9:05 with the format hh\:mm shows 09:05.
            Control.Text = time != null ? ((System.TimeSpan)time).ToString(element.Format) : element.Placeholder;

        }

        protected override global::Android.App.TimePickerDialog CreateTimePickerDialog(int hours, int minutes)
        {
            var element = Element as TimePickerCustom;
            
            // The renderer itself is passed as the listener, so the chosen time comes back through
            // its IOnTimeSetListener implementation. The dialog always uses the 24-hour clock,
            // whatever the element's format.
            datePickerDialog = new global::Android.App.TimePickerDialog(Context, Resource.Style.DatePickerDialogTheme, this, hours, minutes, is24HourView: true);

            return datePickerDialog;
        }

        /// <summary>
        /// Maps the element's text alignments to Android gravity: Start gives Left or Top, End
        /// gives Right or Bottom, and Center or any other value gives centring. Horizontal centring
        /// uses GravityFlags.Center, which includes the vertical-centre bit that Top and Bottom
        /// also contain. OR-ing Center with Top therefore still yields top, horizontally centred.
        /// </summary>
        private Android.Views.GravityFlags CalculateGravity(TimePickerCustom element) {
        {
                Android.Views.GravityFlags horizontalAlignment;
                switch (element.TimeHorizontalTextAlignment)
                {
                    case global::Xamarin.Forms.TextAlignment.Start:
                        horizontalAlignment = global::Android.Views.GravityFlags.Left;
                        break;
                    case global::Xamarin.Forms.TextAlignment.Center:
                        horizontalAlignment = global::Android.Views.GravityFlags.Center;
                        break;
                    case global::Xamarin.Forms.TextAlignment.End:
                        horizontalAlignment = global::Android.Views.GravityFlags.Right;
                        break;
                    default:
                        horizontalAlignment = global::Android.Views.GravityFlags.Center;
                        break;
                }

                Android.Views.GravityFlags verticalAlignment;
                switch (element.TimeVerticalTextAlignment)
                {
                    case global::Xamarin.Forms.TextAlignment.Start:
                        verticalAlignment = global::Android.Views.GravityFlags.Top;
                        break;
                    case global::Xamarin.Forms.TextAlignment.Center:
                        verticalAlignment = global::Android.Views.GravityFlags.CenterVertical;
                        break;
                    case global::Xamarin.Forms.TextAlignment.End:
                        verticalAlignment = global::Android.Views.GravityFlags.Bottom;
                        break;
                    default:
                        verticalAlignment = global::Android.Views.GravityFlags.CenterVertical;
                        break;
                }

                return horizontalAlignment | verticalAlignment;
            }
        }
    }
}
