/*
 * Draws a filled circle that fills most of the view, with a short string centered on it. Each
 * property setter calls Invalidate, so a change repaints on the next draw pass. Initialize creates
 * both paints, which the color properties read and write directly.
 */
namespace Gardaria.Employee.Droid.Controls.Views
{
    using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using System;

    public class LetterCircleView : View
    {
        private Paint _circlePaint;
        private Paint _textPaint;
        private string _letter;

        public string Letter
        {
            get => _letter;
            set
            {
                _letter = value;
                Invalidate();
            }
        }

        public Color CircleColor
        {
            get => _circlePaint.Color;
            set
            {
                _circlePaint.Color = value;
                Invalidate();
            }
        }

        public Color TextColor
        {
            get => _textPaint.Color;
            set
            {
                _textPaint.Color = value;
                Invalidate();
            }
        }

        public LetterCircleView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public LetterCircleView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        protected LetterCircleView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Builds the two paints that CircleColor, TextColor and OnDraw use, so it has to run
        /// before any of them.
        /// </summary>
        private void Initialize()
        {
            _circlePaint = new Paint
            {
                Color = Color.ParseColor("#FFCC00"), // Brand yellow
            };
            _circlePaint.SetStyle(Paint.Style.Fill);

            _textPaint = new Paint
            {
                Color = Color.Black,                
                TextAlign = Paint.Align.Center
            };
            _textPaint.SetTypeface(Typeface.Monospace);
            // Converts 12 sp to pixels; a scaled density of 2 gives 24 px.
            _textPaint.TextSize = 12 * Resources.DisplayMetrics.ScaledDensity; // Convertir SP a píxeles
            _textPaint.TextAlign = Paint.Align.Center;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // Integer division: a 101 px wide view gives centerX 50.
            var centerX = Width / 2;
            var centerY = Height / 2;
            // Radius is 90% of the smaller half-dimension; a 100x60 view gives min(50, 30) * 0.9 =
            // 27.
            var radius = Math.Min(centerX, centerY) * 0.9f;

            canvas?.DrawCircle(centerX, centerY, radius, _circlePaint);

            // With a null or empty letter, only the circle is drawn.
            if (string.IsNullOrEmpty(_letter))
                return;

            // Left alignment makes x the text's left edge, which is why x subtracts half the
            // measured width.
            _textPaint.TextAlign = Paint.Align.Left;
            float textWidth = _textPaint.MeasureText(_letter);

            Rect textBounds = new Rect();
            // Bounds come from the first character only, and its height sets the baseline, half
            // that height below center.
            _textPaint.GetTextBounds(_letter, 0, 1, textBounds);
            var textHeight = textBounds.Height();

            var x = centerX - textWidth / 2f;
            var y = centerY + (textHeight / 2) ;

            canvas?.DrawText(_letter, x, y, _textPaint);
        }
    }
}
