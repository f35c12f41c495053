/*
 * A Forms renderer registered for CalendarButton. When an element attaches, it applies alignment,
 * colours and state once. After that it reapplies only the group tied to the changed property.
 * Text or background colour reapplies the colours. Selection, out-of-month or enabled reapplies
 * the state. UpdateAlignment is the only step a derived renderer can replace.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Gardaria.Employee.Droid.CustomRenderers;
using Gardaria.Employee.Forms.Controls.Calendar;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CalendarButton), typeof(CalendarButtonRenderer))]
namespace Gardaria.Employee.Droid.CustomRenderers
{
    /// <summary>
    /// A calendar day as an Android button: its text centred, its text and background colours
    /// the element's, a selected day in bold and a day outside the month shown faded.
    /// </summary>
    public class CalendarButtonRenderer : ButtonRenderer
    {
        /// <summary>
        /// A day outside the shown month is drawn at 0.4 alpha.
        /// </summary>
        private const float OutOfMonthAlpha = 0.4f;

        public CalendarButtonRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Null when the element is a plain Forms Button. UpdateState then does nothing.
        /// </summary>
        protected CalendarButton CalendarButton => Element as CalendarButton;

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);

            // A detached element, or one with no native control, has nothing to style.
            if (e.NewElement == null || Control == null)
            {
                return;
            }

            // Day text keeps its case instead of being shown in capitals.
            Control.SetAllCaps(false);
            UpdateAlignment();
            UpdateColors();
            UpdateState();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (Control == null)
            {
                return;
            }

            if (e.PropertyName == Xamarin.Forms.Button.TextColorProperty.PropertyName
                || e.PropertyName == VisualElement.BackgroundColorProperty.PropertyName)
            {
                UpdateColors();
            }
            else if (e.PropertyName == CalendarButton.IsSelectedProperty.PropertyName
                     || e.PropertyName == CalendarButton.IsOutOfMonthProperty.PropertyName
                     || e.PropertyName == VisualElement.IsEnabledProperty.PropertyName)
            {
                UpdateState();
            }
        }

        /// <summary>
        /// Places the text in the button; centred unless a derived renderer says otherwise.
        /// </summary>
        protected virtual void UpdateAlignment()
        {
            Control.Gravity = GravityFlags.Center;
        }

        private void UpdateColors()
        {
            // With the default text colour, the native colour set by the Android theme is left as
            // it is.
            if (Element.TextColor != Xamarin.Forms.Color.Default)
            {
                Control.SetTextColor(Element.TextColor.ToAndroid());
            }

            // A background colour that was never set becomes transparent.
            Control.SetBackgroundColor(Element.BackgroundColor.ToAndroid(Xamarin.Forms.Color.Transparent));
        }

        private void UpdateState()
        {
            var button = CalendarButton;
            if (button == null)
            {
                return;
            }

            // Bold marks the selected day. Every other day goes back to the normal typeface, so a
            // day that was selected and then cleared loses its bold.
            Control.SetTypeface(Typeface.Default, button.IsSelected ? TypefaceStyle.Bold : TypefaceStyle.Normal);
            Control.Alpha = button.IsOutOfMonth ? OutOfMonthAlpha : 1f;
            // Keeps the native button's enabled state in step with the element.
            Control.Enabled = button.IsEnabled;
        }
    }
}
