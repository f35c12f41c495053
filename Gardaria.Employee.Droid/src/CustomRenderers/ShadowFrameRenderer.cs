/*
 * Frame renderer that gives a ShadowFrame a card elevation derived from its HasElevation and
 * Elevation values. After the base drawing, it paints a rounded border over the frame. Elevation
 * is set on attach and again when HasElevation or ShadowRadious changes. The border is redrawn on
 * every Draw call from the current border color, ShadowRadious and corner radius.
 */
using System.ComponentModel;
using Android.Animation;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.View;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using FrameRenderer = Xamarin.Forms.Platform.Android.AppCompat.FrameRenderer;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class ShadowFrameRenderer : FrameRenderer
    {
        public ShadowFrameRenderer(Android.Content.Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Frame> e)
        {
            base.OnElementChanged(e);

            if(e.NewElement == null)
            {
                return;
            }

            UpdateElevation();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if(e.PropertyName == "HasElevation" || e.PropertyName == "ShadowRadious")
            {
                UpdateElevation();
            }
        }

        void UpdateElevation()
        {
            var element = (ShadowFrame) Element;
            // A fresh, empty StateListAnimator replaces the current one, so state changes such as
            // presses don't animate the elevation away from the value set below.
            Control.StateListAnimator = new StateListAnimator();

            // Adds 8 to the element's elevation when enabled: Elevation 4 gives 12, and with
            // HasElevation false the result is 0.
            var elevation = element.HasElevation ? element.Elevation + 8 : 0;
            ViewCompat.SetElevation(Control, elevation);

            // On Lollipop and later, the value is also written to the view's elevation and card
            // elevation properties.
            if(Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Control.Elevation = elevation;
                Control.CardElevation = elevation;
            }
        }

        public override void Draw(Canvas canvas)
        {
            var element = (ShadowFrame)Element;
            // The base frame is drawn first so the border stroke lands on top.
            base.Draw(canvas);

            using(Paint paint = new Paint())
            {
                using(RectF rect = new RectF(0, 0, canvas.Width, canvas.Height))
                {
                    paint.SetStyle(Paint.Style.Stroke);
                    paint.Color = Element.BorderColor.ToAndroid();
                    // A ShadowRadious of exactly 2 is drawn as a 5-pixel stroke; any other value
                    // is used as the stroke width directly.
                    paint.StrokeWidth = element.ShadowRadious != 2 ? element.ShadowRadious : 5;
                    // The corner radius is doubled: a CornerRadius of 6 draws corners with radius
                    // 12.
                    canvas.DrawRoundRect(rect, Element.CornerRadius * 2, Element.CornerRadius * 2, paint); 
                }
            }
        }
    }
}
