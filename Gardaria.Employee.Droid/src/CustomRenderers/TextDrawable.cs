/*
 * Drawable that fills a rounded rectangle with one color and draws the Pattern's text over it.
 * Draw sizes the text from the Pattern, overrides the size and horizontal offset at lower screen
 * densities, then places the text inside Bounds by the Pattern's alignment flags. Errors in
 * drawing or disposing are logged through the ILoggerService resolved from MvvmCross when the
 * drawable is created, so that service must be registered first.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using MvvmCross;
using Gardaria.Employee.Forms.Controls.Calendar;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public sealed class TextDrawable : GradientDrawable
    {
        private readonly ILoggerService _logger =
            Mvx.IoCProvider.Resolve<ILoggerService>();
        private readonly Context _context;
        private Paint _paint;
        public Pattern Pattern { private get; set; }
        /// <summary>
        /// Horizontal offset added to centered or right-aligned text; Draw overwrites it at
        /// densities up to Xhigh.
        /// </summary>
        public int PlusX { private get; set; }

        public TextDrawable(Android.Graphics.Color color, Context context)
        {
            _context = context;
            _paint = new Paint();
            _paint.SetStyle(Paint.Style.Fill);
            _paint.TextAlign = Paint.Align.Left;
            SetColor((int)color);
            SetCornerRadius(5f);
        }

        public override void Draw(Canvas canvas)
        {
            try
            {
                base.Draw(canvas);

                _paint.Color = Pattern.TextColor.ToAndroid();
                // Alpha is set after Color because Color also sets alpha; a Pattern alpha of 0.5
                // gives ceil(127.5) = 128.
                _paint.Alpha = (int)Math.Ceiling((Pattern.Alpha * 255));

                _paint.TextSize = TypedValue.ApplyDimension(ComplexUnitType.Sp,
                                                            Pattern.TextSize > 0f ? Pattern.TextSize : 12f,
                                                            _context.Resources.DisplayMetrics);
                // At densities up to Xhigh the sp size is replaced by a fixed pixel size and
                // offset; higher densities keep the sp size and the current PlusX.
                if (_context.Resources.DisplayMetrics.DensityDpi < DisplayMetricsDensity.Low)
                {
                    _paint.TextSize = 7f;
                    PlusX = 6;
                }
                else if (_context.Resources.DisplayMetrics.DensityDpi <= DisplayMetricsDensity.Medium)
                {
                    _paint.TextSize = 8f;
                    PlusX = 8;
                }
                else if (_context.Resources.DisplayMetrics.DensityDpi <= DisplayMetricsDensity.Xhigh)
                {
                    _paint.TextSize = 9f;
                    PlusX = 10;
                }
                var textBounds = new Rect();
                _paint.GetTextBounds(Pattern.Text, 0, Pattern.Text.Length, textBounds);

                int _textAlign = (int)Pattern.TextAlign;

                var xPos = Bounds.Left;
                if ((_textAlign & (int)TextAlign.CenterHorizontal) == (int)TextAlign.CenterHorizontal)
                {
                    // Example: Bounds from 0 to 100 and text bounds from 0 to 40 give 50 - 20 +
                    // PlusX = 30 + PlusX.
                    xPos = Bounds.CenterX() - Math.Abs(textBounds.CenterX()) + PlusX;
                }
                else if ((_textAlign & (int)TextAlign.Right) == (int)TextAlign.Right)
                {
                    xPos = Bounds.Right - textBounds.Width() + PlusX;
                }

                // Text bounds are measured from the baseline, so Top is negative; adding its size
                // puts the top of the text at the top of Bounds.
                var yPos = Bounds.Top + Math.Abs(textBounds.Top);
                if ((_textAlign & (int)TextAlign.CenterVertical) == (int)TextAlign.CenterVertical)
                {
                    yPos = Bounds.CenterY() + Math.Abs(textBounds.CenterY());
                }
                else if ((_textAlign & (int)TextAlign.Bottom) == (int)TextAlign.Bottom)
                {
                    yPos = Bounds.Bottom - Math.Abs(textBounds.Bottom);
                }

                canvas.DrawText(Pattern.Text.ToCharArray(), 0, Pattern.Text.Length, xPos, yPos, _paint);
            }
            catch (Exception ex)
            {
                // A missing Pattern or text lands here after the background is drawn, so the
                // drawable shows only its fill.
                _logger.SaveException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                base.Dispose(disposing);

                // The paint is released only on an explicit dispose, not from the finalizer.
                if (!disposing)
                {
                    return;
                }
                _paint?.Dispose();
                _paint = null;
            }
            catch (Exception ex)
            {
                _logger.SaveException(ex);
            }
        }
    }
}
