/*
 * Gives a DashedBorderFrame on Android a dashed outline by setting a ShapeDrawable as the
 * background of an empty native View. Every property change on the element rebuilds the drawable
 * from its color, width, dash lengths and corner radius. When IsLine is set the shape is a plain
 * rectangle; otherwise it is a rounded rectangle.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Views;
using Gardaria.Employee.Droid.CustomRenderers;
using Gardaria.Employee.Droid.Helpers;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(DashedBorderFrame), typeof(DashedBorderFrameRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class DashedBorderFrameRenderer : ViewRenderer<DashedBorderFrame, View>
    {
        public DashedBorderFrameRenderer(Context context) : base(context)
        {
            SetWillNotDraw(false);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DashedBorderFrame> e)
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

            if (Element != null)
            {
                UpdateDashedBorder();
            }
        }

        private void UpdateDashedBorder()
        {
            var element = Element;

            ShapeDrawable drawable;
            if (element.IsLine)
            {
                drawable = new ShapeDrawable(new RectShape());
            }
            else
            {
                // Eight values give an x and a y radius for each of the four corners, all equal
                // here, so every corner gets the same rounding.
                var outerR = new[] { (float)element.StrokeCornerRadius, (float)element.StrokeCornerRadius, (float)element.StrokeCornerRadius, (float)element.StrokeCornerRadius, (float)element.StrokeCornerRadius, (float)element.StrokeCornerRadius, (float)element.StrokeCornerRadius, (float)element.StrokeCornerRadius };

                // With a null inset there is no inner rectangle, so the shape is a single outlined
                // rounded rectangle.
                drawable = new ShapeDrawable(new RoundRectShape(outerR, null, outerR));
            }

            Paint paint = (drawable).Paint;
            
            paint.Color = element.StrokeColor.ToAndroid();
            paint.SetStyle(Paint.Style.Stroke);
            // The int casts truncate dimensions to whole dp before conversion, so a width of 1.9
            // becomes 1 dp.
            paint.StrokeWidth = DimensionConverter.ConvertDpToPx((int)element.LineWidth);

            var startDashPartter = DimensionConverter.ConvertDpToPx((int)element.LineDashPatternStart);
            var endDashPartter = DimensionConverter.ConvertDpToPx((int)element.LineDashPatternEnd);

            // The array alternates on and off lengths in pixels, starting at phase zero; a start
            // of 4 and an end of 2 draw 4 dp dashes separated by 2 dp gaps.
            paint.SetPathEffect(new DashPathEffect(new float[] {  startDashPartter, endDashPartter }, 0f));

            Control.SetBackground(drawable);
        }
    }
}
