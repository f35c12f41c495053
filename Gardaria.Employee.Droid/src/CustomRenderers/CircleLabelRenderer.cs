/*
 * Draws a CircleLabel on Android as a filled oval with an outlined border, both sized to the
 * view's drawing rectangle. The renderer hosts an empty native View and does its own painting in
 * OnDraw, reusing one Paint for both passes.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Gardaria.Employee.Droid.Utils;
using Gardaria.Employee.Droid.CustomRenderers;
using Gardaria.Employee.Staff.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Rect = Android.Graphics.Rect;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(CircleLabel), typeof(CircleLabelRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class CircleLabelRenderer: ViewRenderer<CircleLabel, View>
    {
        private Paint _paint;

        public CircleLabelRenderer(Context context) : base(context)
        {
            // Renderers are view groups, which skip OnDraw by default; turning that off is what
            // lets the oval be painted.
            SetWillNotDraw(false);
            _paint = new Paint();
        }

        protected override void OnElementChanged(ElementChangedEventArgs<CircleLabel> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                var view = new View(Context);
                SetNativeControl(view);
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }

        /// <summary>
        /// Fill is drawn first and the stroke second over the same bounds, so the border stays on
        /// top of the fill.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            var myRect = new Rect();
            GetDrawingRect(myRect);

            var ovalBounds = new RectF(myRect);

            _paint.SetStyle(Paint.Style.Fill);
            _paint.Color = (Xamarin.Forms.Color.FromRgba(Element.FillColor.R, Element.FillColor.G,Element.FillColor.B, Element.FillColor.A)).ToAndroid();
            canvas.DrawOval(ovalBounds, _paint);

            _paint.SetStyle(Paint.Style.Stroke);
            // StrokeThickness is rounded to a whole number of dp before conversion;
            // Convert.ToInt32 rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
            _paint.StrokeWidth = Utils.Utils.ConvertDpToPixels(Convert.ToInt32(Element.StrokeThickness));
            _paint.Color = (Xamarin.Forms.Color.FromRgba(Element.StrokeColor.R,Element.StrokeColor.G,Element.StrokeColor.B,Element.StrokeColor.A)).ToAndroid();

            canvas.DrawOval(ovalBounds, _paint);
        }
    }
}
