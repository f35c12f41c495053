// Stand-in for SignaturePad.Forms: the drawing area of a signature pad, taking a finger's touches
// as its platform view does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    /// <summary>
    /// Keeps the strokes drawn on it, each a list of points in device-independent units, and
    /// renders them into an image on request. A finger draws a stroke through the touch methods
    /// (down, moves, up), which stand for the touches its platform view takes. It draws nothing on
    /// screen.
    /// </summary>
    public class SignaturePadCanvasView : View
    {
        #region Fields

        private static readonly SKColor StrokeColor = SKColors.Black;

        private List<Point[]> _strokes = new List<Point[]>();

        private List<Point> _stroke;

        #endregion

        #region BindableProperties

        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(
            nameof(StrokeWidth),
            typeof(float),
            typeof(SignaturePadCanvasView),
            2f);

        #endregion

        #region Public Properties

        public float StrokeWidth
        {
            get { return (float)GetValue(StrokeWidthProperty); }
            set { SetValue(StrokeWidthProperty, value); }
        }

        /// <summary>
        /// The strokes in drawing order. Assigning replaces them all, skipping empty strokes, and
        /// raises <see cref="StrokeCompleted"/> once.
        /// </summary>
        public IEnumerable<IEnumerable<Point>> Strokes
        {
            get { return _strokes.Select(stroke => (IEnumerable<Point>)stroke.ToArray()).ToList(); }
            set
            {
                _strokes = (value ?? Enumerable.Empty<IEnumerable<Point>>())
                    .Where(stroke => stroke != null)
                    .Select(stroke => stroke.ToArray())
                    .Where(stroke => stroke.Length > 0)
                    .ToList();
                StrokeCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Raised when a stroke has been drawn, and when <see cref="Strokes"/> is assigned.
        /// </summary>
        public event EventHandler StrokeCompleted;

        /// <summary>
        /// Raised when the strokes are cleared.
        /// </summary>
        internal event EventHandler Cleared;

        /// <summary>
        /// The finger touches the pad at <paramref name="point"/> (from its top left): a stroke
        /// starts there. A disabled pad takes no touch, as its platform view.
        /// </summary>
        public void OnTouchesBegan(Point point)
        {
            _stroke = IsEnabled ? new List<Point> { point } : null;
        }

        /// <summary>
        /// The finger, still down, has moved to <paramref name="point"/>: the stroke goes on to it.
        /// </summary>
        public void OnTouchesMoved(Point point)
        {
            _stroke?.Add(point);
        }

        /// <summary>
        /// The finger is lifted at <paramref name="point"/>: the stroke ends there, is kept, and
        /// <see cref="StrokeCompleted"/> is raised.
        /// </summary>
        public void OnTouchesEnded(Point point)
        {
            if (_stroke == null)
            {
                return;
            }

            _stroke.Add(point);
            _strokes.Add(_stroke.ToArray());
            _stroke = null;
            StrokeCompleted?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            _strokes = new List<Point[]>();
            Cleared?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Renders the strokes and encodes them; the result is null when nothing is drawn.
        /// </summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, ImageConstructionSettings settings)
        {
            var strokes = _strokes.ToList();
            var strokeWidth = settings?.StrokeWidth ?? StrokeWidth;
            var shouldCrop = settings?.ShouldCrop ?? true;
            var sizeOrScale = settings?.DesiredSizeOrScale ?? new SizeOrScale(1f, SizeOrScaleType.Scale, true);
            var viewSize = new Size(Width, Height);

            return Task.Run(() => Render(strokes, format, strokeWidth, shouldCrop, sizeOrScale, viewSize));
        }

        private static Stream Render(List<Point[]> strokes, SignatureImageFormat format, float strokeWidth, bool shouldCrop, SizeOrScale sizeOrScale, Size viewSize)
        {
            if (strokes.Count == 0)
            {
                return null;
            }

            var points = strokes.SelectMany(stroke => stroke).ToList();
            var half = strokeWidth / 2d;

            // The drawn area: the strokes' bounds when cropping, else the pad (or, before it has a
            // size, everything from its origin to the strokes' far edge).
            var area = shouldCrop
                ? new Rectangle(points.Min(p => p.X) - half, points.Min(p => p.Y) - half, points.Max(p => p.X) - points.Min(p => p.X) + strokeWidth, points.Max(p => p.Y) - points.Min(p => p.Y) + strokeWidth)
                : new Rectangle(0, 0, viewSize.Width > 0 ? viewSize.Width : points.Max(p => p.X) + half, viewSize.Height > 0 ? viewSize.Height : points.Max(p => p.Y) + half);

            double scaleX, scaleY;
            if (sizeOrScale.Type == SizeOrScaleType.Scale)
            {
                scaleX = sizeOrScale.X;
                scaleY = sizeOrScale.Y;
            }
            else
            {
                scaleX = sizeOrScale.X / area.Width;
                scaleY = sizeOrScale.Y / area.Height;
                if (sizeOrScale.KeepAspectRatio)
                {
                    scaleX = scaleY = Math.Min(scaleX, scaleY);
                }
            }

            var info = new SKImageInfo(
                Math.Max(1, (int)Math.Ceiling(area.Width * scaleX)),
                Math.Max(1, (int)Math.Ceiling(area.Height * scaleY)));

            using (var surface = SKSurface.Create(info))
            using (var paint = new SKPaint
            {
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                Color = StrokeColor,
                StrokeWidth = strokeWidth,
                StrokeCap = SKStrokeCap.Round,
                StrokeJoin = SKStrokeJoin.Round
            })
            {
                var canvas = surface.Canvas;
                canvas.Clear(format == SignatureImageFormat.Jpeg ? SKColors.White : SKColors.Transparent);
                canvas.Scale((float)scaleX, (float)scaleY);
                canvas.Translate((float)-area.X, (float)-area.Y);

                foreach (var stroke in strokes)
                {
                    using (var path = new SKPath())
                    {
                        path.MoveTo((float)stroke[0].X, (float)stroke[0].Y);
                        foreach (var point in stroke.Skip(1))
                        {
                            path.LineTo((float)point.X, (float)point.Y);
                        }

                        if (stroke.Length == 1)
                        {
                            // A single touch leaves a dot.
                            path.LineTo((float)stroke[0].X, (float)stroke[0].Y);
                        }

                        canvas.DrawPath(path, paint);
                    }
                }

                canvas.Flush();
                using (var image = surface.Snapshot())
                using (var data = image.Encode(format == SignatureImageFormat.Jpeg ? SKEncodedImageFormat.Jpeg : SKEncodedImageFormat.Png, 100))
                {
                    return new MemoryStream(data.ToArray());
                }
            }
        }
    }
}
