// Stand-in for the Android host (Mono.Android): Android.Graphics.Drawables — what a view's
// background, icon or image is. Each keeps its settings and draws them when given a canvas.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Graphics.Drawables.Shapes;
using SkiaSharp;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        private Rect _bounds = new Rect();

        /// <summary>
        /// Where the drawable draws itself.
        /// </summary>
        public Rect Bounds
        {
            get => _bounds;
            set => _bounds = value ?? new Rect();
        }

        public virtual int Alpha { get; set; } = 255;

        public virtual int IntrinsicWidth => -1;

        public virtual int IntrinsicHeight => -1;

        /// <summary>
        /// The color the drawable is tinted with, and how, once SetColorFilter was called.
        /// </summary>
        public Color? ColorFilter { get; private set; }

        public PorterDuff.Mode ColorFilterMode { get; private set; }

        public void SetBounds(int left, int top, int right, int bottom) => _bounds.Set(left, top, right, bottom);

        public virtual void SetAlpha(int alpha) => Alpha = alpha;

        /// <summary>
        /// The filter is only stored, and no Draw in this stub applies it, whereas Android tints
        /// the drawing with it.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            ColorFilter = color;
            ColorFilterMode = mode;
        }

        /// <summary>
        /// Makes the drawable's state its own; each drawable made here already holds its own.
        /// </summary>
        public Drawable Mutate() => this;

        public abstract void Draw(Canvas canvas);
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        public override void Draw(Canvas canvas)
        {
            using (var paint = new SKPaint { Color = Color.ToSK().WithAlpha((byte)(Color.A * Alpha / 255)) })
            {
                Canvas(canvas).DrawRect(new SKRect(Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom), paint);
            }
        }

        internal static SKCanvas Canvas(Canvas canvas) => canvas.SKCanvasOf();
    }

    public enum ShapeType
    {
        Rectangle = 0,
        Oval = 1,
        Line = 2,
        Ring = 3,
    }

    /// <summary>
    /// A rectangle or oval with a fill color, a stroke and rounded corners.
    /// </summary>
    public class GradientDrawable : Drawable
    {
        public GradientDrawable()
        {
        }

        public ShapeType Shape { get; private set; } = ShapeType.Rectangle;

        public Color Color { get; private set; } = Color.Transparent;

        public int StrokeWidth { get; private set; }

        public Color StrokeColor { get; private set; } = Color.Transparent;

        public float CornerRadius { get; private set; }

        /// <summary>
        /// Radii of the four corners as x,y pairs from the top left clockwise, or null.
        /// </summary>
        public float[] CornerRadii { get; private set; }

        public void SetShape(ShapeType shape) => Shape = shape;

        public void SetColor(int argb) => Color = new Color(argb);

        public void SetStroke(int width, Color color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }

        public void SetCornerRadius(float radius)
        {
            CornerRadius = radius;
            CornerRadii = null;
        }

        public void SetCornerRadii(float[] radii) => CornerRadii = radii;

        public override void Draw(Canvas canvas)
        {
            var target = canvas.SKCanvasOf();
            var rect = new SKRect(Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom);
            using (var fill = new SKPaint { Color = Color.ToSK().WithAlpha((byte)(Color.A * Alpha / 255)), IsAntialias = true })
            using (var stroke = new SKPaint { Color = StrokeColor.ToSK(), StrokeWidth = StrokeWidth, Style = SKPaintStyle.Stroke, IsAntialias = true })
            {
                DrawShape(target, rect, fill);
                if (StrokeWidth > 0)
                {
                    rect.Inflate(-StrokeWidth / 2f, -StrokeWidth / 2f);
                    DrawShape(target, rect, stroke);
                }
            }
        }

        private void DrawShape(SKCanvas canvas, SKRect rect, SKPaint paint)
        {
            if (Shape == ShapeType.Oval)
            {
                canvas.DrawOval(rect, paint);
                return;
            }

            // Only the first corner radius is used for all four corners, and Line and Ring shapes
            // are drawn as rectangles. Android draws each corner's own radius and draws the line
            // and ring forms.
            var radius = CornerRadii != null && CornerRadii.Length > 0 ? CornerRadii[0] : CornerRadius;
            canvas.DrawRoundRect(rect, radius, radius, paint);
        }

        /// <summary>
        /// Reads a &lt;shape&gt; element: shape, solid, stroke and corners.
        /// </summary>
        internal void Inflate(Resources resources, XElement shape)
        {
            // Gradient, padding, size and per-corner radii are not read here, though Android's
            // shape inflation applies them.
            var android = DrawableInflater.Android;
            var shapeName = (string)shape.Attribute(android + "shape");
            if (shapeName != null)
            {
                SetShape((ShapeType)Enum.Parse(typeof(ShapeType), shapeName, true));
            }

            var solid = shape.Element("solid");
            if (solid?.Attribute(android + "color") != null)
            {
                Color = resources.ParseColor((string)solid.Attribute(android + "color"));
            }

            var stroke = shape.Element("stroke");
            if (stroke != null)
            {
                var width = (string)stroke.Attribute(android + "width");
                var color = (string)stroke.Attribute(android + "color");
                SetStroke(width == null ? 0 : (int)resources.Table.ParseDimension(width, resources.DisplayMetrics), color == null ? Color.Transparent : resources.ParseColor(color));
            }

            var corners = shape.Element("corners");
            var radius = (string)corners?.Attribute(android + "radius");
            if (radius != null)
            {
                SetCornerRadius(resources.Table.ParseDimension(radius, resources.DisplayMetrics));
            }
        }
    }

    /// <summary>
    /// Drawables stacked in order, each with an optional id.
    /// </summary>
    public class LayerDrawable : Drawable
    {
        private readonly List<KeyValuePair<int, Drawable>> _layers = new List<KeyValuePair<int, Drawable>>();

        public LayerDrawable(Drawable[] layers)
        {
            foreach (var layer in layers)
            {
                _layers.Add(new KeyValuePair<int, Drawable>(0, layer));
            }
        }

        internal void AddLayer(int id, Drawable drawable) => _layers.Add(new KeyValuePair<int, Drawable>(id, drawable));

        public Drawable GetDrawable(int index) => _layers[index].Value;

        /// <summary>
        /// The layer with the id, or null.
        /// </summary>
        public Drawable FindDrawableByLayerId(int id) => _layers.FirstOrDefault(layer => layer.Key == id).Value;

        public override void Draw(Canvas canvas)
        {
            foreach (var layer in _layers)
            {
                // Every layer fills the whole bounds in this stub, so layer insets are not applied
                // as they are on Android.
                layer.Value.Bounds = Bounds;
                layer.Value.Draw(canvas);
            }
        }
    }

    /// <summary>
    /// A shape drawn with a paint of its own.
    /// </summary>
    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable(Shape shape)
        {
            Shape = shape;
        }

        public Shape Shape { get; }

        public Paint Paint { get; } = new Paint();

        public override void Draw(Canvas canvas)
        {
            // The shape draws from 0,0 and the drawable's alpha is not applied. Android translates
            // the canvas to the bounds' top left and modulates the paint's alpha.
            Shape.Resize(Bounds.Width(), Bounds.Height());
            Shape.Draw(canvas, Paint);
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources resources, Bitmap bitmap)
        {
            // The resources argument is unused here, so the intrinsic size is the raw bitmap size,
            // where Android scales it for the display density.
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        public override int IntrinsicWidth => Bitmap?.Width ?? -1;

        public override int IntrinsicHeight => Bitmap?.Height ?? -1;

        public override void Draw(Canvas canvas)
        {
            if (Bitmap == null)
            {
                return;
            }

            using (var paint = new SKPaint { Color = SKColors.White.WithAlpha((byte)Alpha) })
            {
                canvas.SKCanvasOf().DrawBitmap(Bitmap.SKBitmap, new SKRect(Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom), paint);
            }
        }
    }

    /// <summary>
    /// Builds drawables from drawable XML: shape, layer-list and selector (its first item).
    /// </summary>
    internal static class DrawableInflater
    {
        public static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";

        public static Drawable Inflate(Resources resources, XElement root)
        {
            switch (root.Name.LocalName)
            {
                case "shape":
                    var shape = new GradientDrawable();
                    shape.Inflate(resources, root);
                    return shape;
                case "layer-list":
                    var layers = new LayerDrawable(new Drawable[0]);
                    foreach (var item in root.Elements("item"))
                    {
                        layers.AddLayer(resources.Table.ResolveId((string)item.Attribute(Android + "id")), Item(resources, item));
                    }

                    return layers;
                case "selector":
                case "ripple":
                case "inset":
                    // A selector yields its first item whatever its states, and ripple content
                    // draws with no ripple, whereas Android picks the item that matches the view's
                    // state.
                    var first = root.Elements("item").FirstOrDefault();
                    return first == null ? new ColorDrawable(Color.Transparent) : Item(resources, first);
                case "color":
                    return new ColorDrawable(resources.ParseColor((string)root.Attribute(Android + "color")));
                default:
                    throw new Resources.NotFoundException($"Drawable XML <{root.Name.LocalName}> is not supported by this host");
            }
        }

        private static Drawable Item(Resources resources, XElement item)
        {
            var reference = (string)item.Attribute(Android + "drawable");
            if (reference != null)
            {
                var id = resources.Table.ResolveId(reference);
                return id != 0 ? resources.GetDrawable(id) : new ColorDrawable(resources.ParseColor(reference));
            }

            var child = item.Elements().FirstOrDefault();
            return child == null ? new ColorDrawable(Color.Transparent) : Inflate(resources, child);
        }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object
    {
        public float Width { get; private set; }

        public float Height { get; private set; }

        public void Resize(float width, float height)
        {
            // Negative sizes are kept as given here, whereas Android clamps them to 0.
            Width = width;
            Height = height;
        }

        public abstract void Draw(Canvas canvas, Paint paint);
    }

    public class RectShape : Shape
    {
        public override void Draw(Canvas canvas, Paint paint)
        {
            canvas.SKCanvasOf().DrawRect(new SKRect(0, 0, Width, Height), paint.ToSK());
        }
    }

    /// <summary>
    /// A rectangle with rounded corners (outer radii as x,y pairs from the top left), optionally
    /// with an inner rectangle cut out.
    /// </summary>
    public class RoundRectShape : RectShape
    {
        private readonly float[] _outerRadii;
        private readonly RectF _inset;
        private readonly float[] _innerRadii;

        public RoundRectShape(float[] outerRadii, RectF inset, float[] innerRadii)
        {
            _outerRadii = outerRadii;
            _inset = inset;
            _innerRadii = innerRadii;
        }

        public override void Draw(Canvas canvas, Paint paint)
        {
            // Only the first value of each radii array rounds all the corners, while Android uses
            // all eight values.
            var outer = new SKRoundRect(new SKRect(0, 0, Width, Height), Radius(_outerRadii), Radius(_outerRadii));
            using (var path = new SKPath())
            {
                path.AddRoundRect(outer);
                if (_inset != null)
                {
                    var inner = new SKRect(_inset.Left, _inset.Top, Width - _inset.Right, Height - _inset.Bottom);
                    path.AddRoundRect(new SKRoundRect(inner, Radius(_innerRadii), Radius(_innerRadii)), SKPathDirection.CounterClockwise);
                }

                canvas.SKCanvasOf().DrawPath(path, paint.ToSK());
            }
        }

        private static float Radius(float[] radii) => radii != null && radii.Length > 0 ? radii[0] : 0;
    }
}
