/*
 * Restyles a Forms button on Android. The background becomes a shape filled with the element's
 * color, stroked with its border and rounded by CornerRadius, and from Android N on a theme ripple
 * is added as foreground.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class SelectableButtonRenderer : ButtonRenderer
    {
        public SelectableButtonRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            if (Control == null || e.NewElement == null)
            {
                return;
            }

            Button view = e.NewElement;

            TypedValue rippleTypedValue = new TypedValue();

            // With the last argument true, references are resolved, so ResourceId names the
            // drawable used as the ripple below.
            Android.App.Application.Context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackgroundBorderless, rippleTypedValue, true);

            GradientDrawable border = new GradientDrawable();

            border.SetColor(view.BackgroundColor.ToAndroid());

            // BorderWidth is a double rounded to the nearest int, with halves going to even: 1.5
            // gives 2 and 2.5 also gives 2.
            border.SetStroke(System.Convert.ToInt32(view.BorderWidth), view.BorderColor.ToAndroid());

            // Eight values, an x and a y radius for each corner, all equal.
            border.SetCornerRadii(new float[] { view.CornerRadius, view.CornerRadius, view.CornerRadius, view.CornerRadius, view.CornerRadius, view.CornerRadius, view.CornerRadius, view.CornerRadius });

            Control.Background = border;

            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
            {
                Control.Foreground = Context.GetDrawable(rippleTypedValue.ResourceId);
            }

            Control.SetAllCaps(false);

            Control.SetPadding(0, 0, 0, 0);
        }
    }
}
