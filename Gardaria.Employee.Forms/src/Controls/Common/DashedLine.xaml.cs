/*
 * Draws a gray dashed horizontal line spanning the canvas view's pixel width, and redraws it on
 * each paint-surface event.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashedLine : ContentView
    {
        public DashedLine()
        {
            InitializeComponent();

            SkCanvasView.PaintSurface += (sender, e) =>
            {
                var info = e.Info;
                var canvas = e.Surface.Canvas;
                canvas.Clear();

                // Dashes alternate 7 units drawn and 7 skipped; a phase of 7 offsets where that
                // pattern starts.
                var paint = new SKPaint
                {
                    Style = SKPaintStyle.Stroke,
                    Color = Color.FromHex("#666666").ToSKColor(),
                    StrokeWidth = 1,
                    StrokeCap = SKStrokeCap.Butt,
                    PathEffect = SKPathEffect.CreateDash(new float[] { 7, 7 }, 7)
                };

                var path = new SKPath();

                // Without a MoveTo the path begins at the origin, so the line follows the top
                // edge.
                path.LineTo(info.Width, 0);
                canvas.DrawPath(path, paint);
            };
        }
    }
}
