/*
 * Android renderer that replaces a Forms button's native background with a rounded, stroked
 * GradientDrawable. The drawable is built from the element's background color, border width,
 * border color and border radius once per attached element, in OnElementChanged. The same step
 * also turns off all-caps text and zeroes the button's padding.
 */
using System;
using Android.Content;
using Android;
using Android.App;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Widget;
using Android.Util;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Gardaria.Employee.Forms.Controls.Common;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class ButtonRenderWithBorder : ButtonRenderer
    {
        public ButtonRenderWithBorder(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);
            if (Control == null || e.NewElement == null) { return; }

            var xfControl = e.NewElement;
            var outValue = new TypedValue();
            Android.App.Application.Context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, outValue, true);
            var cornerRadius = xfControl.BorderRadius;
            // Convert.ToInt32 rounds to the nearest whole pixel, with halves going to even: a
            // width of 1.5 gives 2, and 2.5 also gives 2.
            var strokeWidth = Convert.ToInt32(xfControl.BorderWidth);
            // A border width of exactly 0.1 selects a transparent stroke. That width also rounds
            // to 0 above, so such a button draws no visible border.
            var strokeColor = xfControl.BorderWidth == 0.1 ? Xamarin.Forms.Color.Transparent.ToAndroid() : xfControl.BorderColor.ToAndroid();

            var gradientBackground = new GradientDrawable();
            gradientBackground.SetColor((int)xfControl.BackgroundColor.ToAndroid());
            gradientBackground.SetStroke(strokeWidth, strokeColor);
            // SetCornerRadii takes an x and a y radius for each of the four corners, so eight
            // equal values round every corner the same way.
            gradientBackground.SetCornerRadii(new float[] { cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius });
            Control.Background = gradientBackground;
            Control.SetAllCaps(false);
            Control.SetPadding(0, 0, 0, 0);
        }
    }
}
