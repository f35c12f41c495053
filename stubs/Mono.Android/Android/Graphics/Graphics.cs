// Stand-in for the Android host (Mono.Android): Android.Graphics — colors, geometry, and a canvas,
// paint, bitmap and typeface over SkiaSharp. The host draws nothing on its own; a canvas draws only
// into the bitmap a caller gives it.
using System;
using System.Globalization;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// A 32-bit ARGB color.
    /// </summary>
    public struct Color : IEquatable<Color>
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            _argb = ((a & 0xff) << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff);
        }

        public byte A => (byte)((_argb >> 24) & 0xff);

        public byte R => (byte)((_argb >> 16) & 0xff);

        public byte G => (byte)((_argb >> 8) & 0xff);

        public byte B => (byte)(_argb & 0xff);

        public int ToArgb() => _argb;

        public static Color Black => new Color(unchecked((int)0xFF000000));

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public static Color Transparent => new Color(0);

        public static Color Red => new Color(unchecked((int)0xFFFF0000));

        public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));

        public static Color LightYellow => new Color(unchecked((int)0xFFFFFFE0));

        public static Color DarkRed => new Color(unchecked((int)0xFF8B0000));

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        public static int GetAlphaComponent(int color) => (color >> 24) & 0xff;

        public static int GetRedComponent(int color) => (color >> 16) & 0xff;

        public static int GetGreenComponent(int color) => (color >> 8) & 0xff;

        public static int GetBlueComponent(int color) => color & 0xff;

        /// <summary>
        /// Parses "#RRGGBB", "#AARRGGBB" or a color name (red, blue, green, black, white, gray,
        /// cyan, magenta, yellow, transparent ...), as Android's Color.parseColor.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            if (string.IsNullOrEmpty(colorString))
            {
                throw new Java.Lang.RuntimeException("Unknown color");
            }

            if (colorString[0] == '#')
            {
                var hex = colorString.Substring(1);
                if ((hex.Length == 6 || hex.Length == 8) && uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                {
                    return new Color(unchecked((int)(hex.Length == 6 ? value | 0xFF000000 : value)));
                }

                // Android throws IllegalArgumentException, a subclass of RuntimeException, for a
                // hex string of the wrong length. This stub throws the base RuntimeException, so
                // code that catches IllegalArgumentException will not see it.
                throw new Java.Lang.RuntimeException("Unknown color");
            }

            // Android also knows lime, maroon, navy, olive, purple, silver and teal. In this stub
            // those names fall to the default branch and throw.
            switch (colorString.ToLowerInvariant())
            {
                case "black":
                    return Black;
                case "darkgray":
                case "darkgrey":
                    return new Color(unchecked((int)0xFF444444));
                case "gray":
                case "grey":
                    return new Color(unchecked((int)0xFF888888));
                case "lightgray":
                case "lightgrey":
                    return new Color(unchecked((int)0xFFCCCCCC));
                case "white":
                    return White;
                case "red":
                    return Red;
                case "green":
                    return new Color(unchecked((int)0xFF00FF00));
                case "blue":
                    return new Color(unchecked((int)0xFF0000FF));
                case "yellow":
                    return Yellow;
                case "cyan":
                case "aqua":
                    return new Color(unchecked((int)0xFF00FFFF));
                case "magenta":
                case "fuchsia":
                    return new Color(unchecked((int)0xFFFF00FF));
                case "transparent":
                    return Transparent;
                default:
                    // As with bad hex, an unknown name throws the base RuntimeException here,
                    // while Android throws IllegalArgumentException.
                    throw new Java.Lang.RuntimeException("Unknown color");
            }
        }

        public static implicit operator int(Color color) => color._argb;

        public bool Equals(Color other) => _argb == other._argb;

        public override bool Equals(object obj) => obj is Color other && Equals(other);

        public override int GetHashCode() => _argb;

        public static bool operator ==(Color left, Color right) => left._argb == right._argb;

        public static bool operator !=(Color left, Color right) => left._argb != right._argb;

        public override string ToString() => "#" + ((uint)_argb).ToString("X8", CultureInfo.InvariantCulture);

        internal SKColor ToSK() => new SKColor(R, G, B, A);
    }

    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;

        public int CenterX() => (Left + Right) >> 1;

        public int CenterY() => (Top + Bottom) >> 1;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public override string ToString() => $"Rect({Left}, {Top} - {Right}, {Bottom})";
    }

    public class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public RectF(Rect rect) : this(rect.Left, rect.Top, rect.Right, rect.Bottom)
        {
        }

        public float Left { get; set; }

        public float Top { get; set; }

        public float Right { get; set; }

        public float Bottom { get; set; }

        internal SKRect ToSK() => new SKRect(Left, Top, Right, Bottom);
    }

    public class Point : Java.Lang.Object
    {
        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }

        public bool Equals(Point other) => other != null && other.X == X && other.Y == Y;

        public override bool Equals(object obj) => obj is Point other && Equals(other);

        public override int GetHashCode() => (X * 397) ^ Y;
    }

    public class PointF : Java.Lang.Object
    {
        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public class Typeface : Java.Lang.Object
    {
        private Typeface(string family, TypefaceStyle style)
        {
            Family = family;
            Style = style;
        }

        public string Family { get; }

        public TypefaceStyle Style { get; }

        public bool IsBold => (Style & TypefaceStyle.Bold) != 0;

        public bool IsItalic => (Style & TypefaceStyle.Italic) != 0;

        public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);

        public static Typeface DefaultBold { get; } = new Typeface("sans-serif", TypefaceStyle.Bold);

        public static Typeface Monospace { get; } = new Typeface("monospace", TypefaceStyle.Normal);

        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.Family ?? Default.Family, style);

        internal SKTypeface ToSK()
        {
            var weight = IsBold ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal;
            var slant = IsItalic ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright;
            return SKTypeface.FromFamilyName(Family, weight, SKFontStyleWidth.Normal, slant);
        }
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        UnderlineText = 8,
        StrikeThruText = 16,
    }

    public class PathEffect : Java.Lang.Object
    {
        internal virtual SKPathEffect ToSK() => null;
    }

    public class DashPathEffect : PathEffect
    {
        private readonly float[] _intervals;
        private readonly float _phase;

        public DashPathEffect(float[] intervals, float phase)
        {
            _intervals = intervals;
            _phase = phase;
        }

        internal override SKPathEffect ToSK() => SKPathEffect.CreateDash(_intervals, _phase);
    }

    /// <summary>
    /// How to draw: color, style, stroke, text size and alignment.
    /// </summary>
    public class Paint : Java.Lang.Object
    {
        public enum Style
        {
            Fill = 0,
            Stroke = 1,
            FillAndStroke = 2,
        }

        public enum Align
        {
            Left = 0,
            Center = 1,
            Right = 2,
        }

        /// <summary>
        /// Every Paint made here starts anti-aliased. On Android, a new Paint has anti-aliasing off
        /// unless the AntiAlias flag is passed.
        /// </summary>
        private readonly SKPaint _paint = new SKPaint { IsAntialias = true };
        private Typeface _typeface = Typeface.Default;
        private PathEffect _pathEffect;

        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            // Only AntiAlias is read. UnderlineText and StrikeThruText are dropped, so text drawn
            // with this paint is never underlined or struck through, unlike on Android.
            _paint.IsAntialias = (flags & PaintFlags.AntiAlias) != 0;
        }

        public Color Color
        {
            get => new Color(unchecked((int)(uint)_paint.Color));
            set => _paint.Color = value.ToSK();
        }

        public int Alpha
        {
            get => _paint.Color.Alpha;
            set => _paint.Color = _paint.Color.WithAlpha((byte)Math.Max(0, Math.Min(255, value)));
        }

        public float StrokeWidth
        {
            get => _paint.StrokeWidth;
            set => _paint.StrokeWidth = value;
        }

        public float TextSize
        {
            get => _paint.TextSize;
            set => _paint.TextSize = value;
        }

        public Align TextAlign { get; set; } = Align.Left;

        public Typeface Typeface => _typeface;

        public void SetStyle(Style style)
        {
            _paint.Style = style == Style.Fill ? SKPaintStyle.Fill : style == Style.Stroke ? SKPaintStyle.Stroke : SKPaintStyle.StrokeAndFill;
        }

        public Typeface SetTypeface(Typeface typeface)
        {
            _typeface = typeface ?? Typeface.Default;
            _paint.Typeface = _typeface.ToSK();
            return _typeface;
        }

        public PathEffect SetPathEffect(PathEffect effect)
        {
            _pathEffect = effect;
            _paint.PathEffect = effect?.ToSK();
            return effect;
        }

        /// <summary>
        /// A null text measures as width 0 here, while Android's measureText throws for null text.
        /// </summary>
        public float MeasureText(string text) => _paint.MeasureText(text ?? string.Empty);

        /// <summary>
        /// The smallest box around the drawn characters text[start..end), relative to the origin
        /// of the baseline.
        /// </summary>
        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            var box = new SKRect();
            _paint.MeasureText(text.Substring(start, end - start), ref box);
            bounds.Set((int)Math.Floor(box.Left), (int)Math.Floor(box.Top), (int)Math.Ceiling(box.Right), (int)Math.Ceiling(box.Bottom));
        }

        internal SKPaint ToSK() => _paint;

        /// <summary>
        /// Where to start text of this width so that it sits as TextAlign asks at x.
        /// </summary>
        internal float AlignedX(float x, float width)
        {
            return TextAlign == Align.Center ? x - width / 2 : TextAlign == Align.Right ? x - width : x;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _paint.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A picture in memory.
    /// </summary>
    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(SKBitmap bitmap)
        {
            SKBitmap = bitmap;
        }

        internal SKBitmap SKBitmap { get; }

        public int Width => SKBitmap.Width;

        public int Height => SKBitmap.Height;

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            // The config argument is ignored, and the bitmap is always RGBA 8888 with
            // premultiplied alpha. Android's createBitmap throws for a width or height of 0 or
            // less, and that check is absent here.
            return new Bitmap(new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul));
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var scaled = src.SKBitmap.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? SKFilterQuality.Medium : SKFilterQuality.None);
            return new Bitmap(scaled);
        }

        public sealed class Config
        {
            private Config()
            {
            }

            public static Config Argb8888 { get; } = new Config();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SKBitmap.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// Decodes an encoded picture (PNG, JPEG, WebP, GIF ...); null when the data is no picture.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            var decoded = SKBitmap.Decode(bytes);
            return decoded == null ? null : new Bitmap(decoded);
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            var decoded = SKBitmap.Decode(stream);
            return decoded == null ? null : new Bitmap(decoded);
        }
    }

    /// <summary>
    /// Draws into a bitmap.
    /// </summary>
    public class Canvas : Java.Lang.Object
    {
        private readonly SKCanvas _canvas;

        /// <summary>
        /// A canvas that draws into the bitmap (Bitmap.CreateBitmap makes an empty one).
        /// </summary>
        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
            _canvas = new SKCanvas(bitmap.SKBitmap);
        }

        internal Bitmap Bitmap { get; }

        internal SKCanvas SKCanvasOf() => _canvas;

        public int Width => Bitmap.Width;

        public int Height => Bitmap.Height;

        public void DrawText(string text, float x, float y, Paint paint)
        {
            _canvas.DrawText(text, paint.AlignedX(x, paint.MeasureText(text)), y, paint.ToSK());
        }

        public void DrawText(char[] text, int index, int count, float x, float y, Paint paint)
        {
            DrawText(new string(text, index, count), x, y, paint);
        }

        public void DrawOval(RectF oval, Paint paint) => _canvas.DrawOval(oval.ToSK(), paint.ToSK());

        public void DrawCircle(float cx, float cy, float radius, Paint paint) => _canvas.DrawCircle(cx, cy, radius, paint.ToSK());

        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) => _canvas.DrawRoundRect(rect.ToSK(), rx, ry, paint.ToSK());

        public int Save() => _canvas.Save();

        public void Restore() => _canvas.Restore();

        public void Translate(float dx, float dy) => _canvas.Translate(dx, dy);
    }

    /// <summary>
    /// The shape a view casts its shadow and clips to.
    /// </summary>
    public class Outline : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();

        public float Radius { get; private set; }

        public bool IsOval { get; private set; }

        public void SetOval(int left, int top, int right, int bottom)
        {
            Bounds.Set(left, top, right, bottom);
            IsOval = true;
            Radius = 0;
        }

        public void SetRoundRect(int left, int top, int right, int bottom, float radius)
        {
            Bounds.Set(left, top, right, bottom);
            IsOval = false;
            Radius = radius;
        }
    }

    public static class PorterDuff
    {
        public enum Mode
        {
            Clear = 0,
            Src = 1,
            SrcIn = 5,
            SrcAtop = 9,
            Multiply = 13,
        }
    }
}
