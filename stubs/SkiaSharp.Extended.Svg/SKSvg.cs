// Stand-in for SkiaSharp.Extended.Svg: loads an SVG stream into an SKPicture of the document's size.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace SkiaSharp.Extended.Svg
{
    /// <summary>
    /// Reads the shapes of an SVG document (path, rect, circle, ellipse, line, polyline, polygon,
    /// nested in g/svg/a) with their fill, stroke, opacity and transforms, and records them into
    /// <see cref="Picture"/>. A gradient paint is drawn with its first stop colour; text, images
    /// and filters are not drawn.
    /// </summary>
    public class SKSvg
    {
        #region Fields

        private const float DefaultWidth = 300;
        private const float DefaultHeight = 150;

        private static readonly Regex TransformRegex = new Regex(@"(\w+)\s*\(([^)]*)\)", RegexOptions.Compiled);
        private static readonly Regex NumberRegex = new Regex(@"[-+]?(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?", RegexOptions.Compiled);

        private static readonly Dictionary<string, SKColor> NamedColors = new Dictionary<string, SKColor>(StringComparer.OrdinalIgnoreCase)
        {
            { "black", SKColors.Black },
            { "white", SKColors.White },
            { "red", SKColors.Red },
            { "green", new SKColor(0, 128, 0) },
            { "lime", SKColors.Lime },
            { "blue", SKColors.Blue },
            { "yellow", SKColors.Yellow },
            { "orange", SKColors.Orange },
            { "gray", SKColors.Gray },
            { "grey", SKColors.Gray },
            { "silver", SKColors.Silver },
            { "transparent", SKColors.Transparent }
        };

        private readonly Dictionary<string, SKColor> _gradientColors = new Dictionary<string, SKColor>();

        #endregion

        #region Public Properties

        /// <summary>
        /// Size of the document in SVG user units, from its width and height, else its viewBox.
        /// </summary>
        public SKSize CanvasSize { get; private set; }

        /// <summary>
        /// The drawing recorded by the last <see cref="Load(Stream)"/>.
        /// </summary>
        public SKPicture Picture { get; private set; }

        #endregion

        /// <summary>
        /// Reads the document in <paramref name="stream"/> and records it into <see cref="Picture"/>.
        /// </summary>
        public SKPicture Load(Stream stream)
        {
            var document = XDocument.Load(stream);
            var root = document.Root ?? throw new InvalidDataException("The SVG document has no root element.");

            _gradientColors.Clear();
            foreach (var gradient in root.Descendants().Where(e => e.Name.LocalName == "linearGradient" || e.Name.LocalName == "radialGradient"))
            {
                var id = (string)gradient.Attribute("id");
                var stop = gradient.Elements().FirstOrDefault(e => e.Name.LocalName == "stop");
                var stopColor = stop == null ? null : ReadStyle(stop, "stop-color");
                if (id != null && stopColor != null && TryParseColor(stopColor, out var color))
                {
                    _gradientColors[id] = color;
                }
            }

            var viewBox = ReadViewBox(root);
            var width = ReadLength(root, "width") ?? (viewBox.HasValue ? viewBox.Value.Width : DefaultWidth);
            var height = ReadLength(root, "height") ?? (viewBox.HasValue ? viewBox.Value.Height : DefaultHeight);
            CanvasSize = new SKSize(width, height);

            using (var recorder = new SKPictureRecorder())
            {
                var canvas = recorder.BeginRecording(SKRect.Create(CanvasSize));
                if (viewBox.HasValue && viewBox.Value.Width > 0 && viewBox.Value.Height > 0)
                {
                    // preserveAspectRatio's default: scale uniformly to fit and centre.
                    var scale = Math.Min(width / viewBox.Value.Width, height / viewBox.Value.Height);
                    canvas.Translate((width - viewBox.Value.Width * scale) / 2, (height - viewBox.Value.Height * scale) / 2);
                    canvas.Scale(scale);
                    canvas.Translate(-viewBox.Value.Left, -viewBox.Value.Top);
                }

                DrawChildren(canvas, root, PaintState.Default.Inherit(root, this));
                Picture = recorder.EndRecording();
            }

            return Picture;
        }

        #region Drawing

        private void DrawChildren(SKCanvas canvas, XElement parent, PaintState state)
        {
            foreach (var element in parent.Elements())
            {
                DrawElement(canvas, element, state.Inherit(element, this));
            }
        }

        private void DrawElement(SKCanvas canvas, XElement element, PaintState state)
        {
            if (ReadStyle(element, "display") == "none")
            {
                return;
            }

            canvas.Save();
            var transform = (string)element.Attribute("transform");
            if (!string.IsNullOrWhiteSpace(transform))
            {
                var matrix = canvas.TotalMatrix;
                matrix = matrix.PreConcat(ParseTransform(transform));
                canvas.SetMatrix(matrix);
            }

            switch (element.Name.LocalName)
            {
                case "g":
                case "a":
                case "svg":
                    DrawChildren(canvas, element, state);
                    break;
                default:
                    using (var path = ReadShape(element))
                    {
                        if (path != null)
                        {
                            DrawPath(canvas, path, state, element.Name.LocalName != "line" && element.Name.LocalName != "polyline");
                        }
                    }

                    break;
            }

            canvas.Restore();
        }

        private static void DrawPath(SKCanvas canvas, SKPath path, PaintState state, bool canFill)
        {
            path.FillType = state.FillRule;

            if (canFill && state.Fill.HasValue)
            {
                using (var paint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Fill, Color = Fade(state.Fill.Value, state.Opacity * state.FillOpacity) })
                {
                    canvas.DrawPath(path, paint);
                }
            }

            if (state.Stroke.HasValue && state.StrokeWidth > 0)
            {
                using (var paint = new SKPaint
                {
                    IsAntialias = true,
                    Style = SKPaintStyle.Stroke,
                    Color = Fade(state.Stroke.Value, state.Opacity * state.StrokeOpacity),
                    StrokeWidth = state.StrokeWidth,
                    StrokeCap = state.StrokeCap,
                    StrokeJoin = state.StrokeJoin
                })
                {
                    canvas.DrawPath(path, paint);
                }
            }
        }

        private static SKPath ReadShape(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "path":
                    var data = (string)element.Attribute("d");
                    return string.IsNullOrWhiteSpace(data) ? null : SKPath.ParseSvgPathData(data);
                case "rect":
                    var width = ReadLength(element, "width") ?? 0;
                    var height = ReadLength(element, "height") ?? 0;
                    if (width <= 0 || height <= 0)
                    {
                        return null;
                    }

                    var rx = ReadLength(element, "rx");
                    var ry = ReadLength(element, "ry") ?? rx ?? 0;
                    var rect = SKRect.Create(ReadLength(element, "x") ?? 0, ReadLength(element, "y") ?? 0, width, height);
                    var rectPath = new SKPath();
                    rectPath.AddRoundRect(rect, Math.Min(rx ?? ry, width / 2), Math.Min(ry, height / 2));
                    return rectPath;
                case "circle":
                    var radius = ReadLength(element, "r") ?? 0;
                    if (radius <= 0)
                    {
                        return null;
                    }

                    var circlePath = new SKPath();
                    circlePath.AddCircle(ReadLength(element, "cx") ?? 0, ReadLength(element, "cy") ?? 0, radius);
                    return circlePath;
                case "ellipse":
                    var radiusX = ReadLength(element, "rx") ?? 0;
                    var radiusY = ReadLength(element, "ry") ?? 0;
                    if (radiusX <= 0 || radiusY <= 0)
                    {
                        return null;
                    }

                    var centerX = ReadLength(element, "cx") ?? 0;
                    var centerY = ReadLength(element, "cy") ?? 0;
                    var ellipsePath = new SKPath();
                    ellipsePath.AddOval(new SKRect(centerX - radiusX, centerY - radiusY, centerX + radiusX, centerY + radiusY));
                    return ellipsePath;
                case "line":
                    var linePath = new SKPath();
                    linePath.MoveTo(ReadLength(element, "x1") ?? 0, ReadLength(element, "y1") ?? 0);
                    linePath.LineTo(ReadLength(element, "x2") ?? 0, ReadLength(element, "y2") ?? 0);
                    return linePath;
                case "polyline":
                case "polygon":
                    var numbers = ReadNumbers((string)element.Attribute("points"));
                    if (numbers.Count < 4)
                    {
                        return null;
                    }

                    var polyPath = new SKPath();
                    polyPath.MoveTo(numbers[0], numbers[1]);
                    for (var i = 2; i + 1 < numbers.Count; i += 2)
                    {
                        polyPath.LineTo(numbers[i], numbers[i + 1]);
                    }

                    if (element.Name.LocalName == "polygon")
                    {
                        polyPath.Close();
                    }

                    return polyPath;
                // Other elements, such as use and switch, draw nothing in this stub, while
                // SkiaSharp.Extended.Svg draws the element a use refers to and the chosen child of
                // a switch.
                default:
                    return null;
            }
        }

        #endregion

        #region Parsing

        private static SKRect? ReadViewBox(XElement root)
        {
            var numbers = ReadNumbers((string)root.Attribute("viewBox"));
            return numbers.Count == 4 ? SKRect.Create(numbers[0], numbers[1], numbers[2], numbers[3]) : (SKRect?)null;
        }

        /// <summary>
        /// Reads a length in user units; px, pt, pc, mm, cm and in are converted at 96 per inch,
        /// and percentages are left unread.
        /// </summary>
        private static float? ReadLength(XElement element, string name)
        {
            var text = ((string)element.Attribute(name))?.Trim();
            if (string.IsNullOrEmpty(text) || text.EndsWith("%"))
            {
                return null;
            }

            var match = NumberRegex.Match(text);
            if (!match.Success)
            {
                return null;
            }

            var value = float.Parse(match.Value, CultureInfo.InvariantCulture);
            switch (text.Substring(match.Index + match.Length).Trim().ToLowerInvariant())
            {
                case "pt": return value * 96f / 72f;
                case "pc": return value * 16f;
                case "mm": return value * 96f / 25.4f;
                case "cm": return value * 96f / 2.54f;
                case "in": return value * 96f;
                default: return value;
            }
        }

        private static List<float> ReadNumbers(string text)
        {
            return string.IsNullOrWhiteSpace(text)
                ? new List<float>()
                : NumberRegex.Matches(text).Cast<Match>().Select(m => float.Parse(m.Value, CultureInfo.InvariantCulture)).ToList();
        }

        /// <summary>
        /// Reads a presentation property from the style attribute, else from the attribute itself.
        /// </summary>
        private static string ReadStyle(XElement element, string name)
        {
            var style = (string)element.Attribute("style");
            if (!string.IsNullOrEmpty(style))
            {
                foreach (var declaration in style.Split(';'))
                {
                    var parts = declaration.Split(new[] { ':' }, 2);
                    if (parts.Length == 2 && parts[0].Trim() == name)
                    {
                        return parts[1].Trim();
                    }
                }
            }

            return ((string)element.Attribute(name))?.Trim();
        }

        private static SKMatrix ParseTransform(string text)
        {
            var result = SKMatrix.CreateIdentity();
            foreach (Match match in TransformRegex.Matches(text))
            {
                var values = ReadNumbers(match.Groups[2].Value);
                SKMatrix step;
                switch (match.Groups[1].Value)
                {
                    case "matrix" when values.Count == 6:
                        step = new SKMatrix(values[0], values[2], values[4], values[1], values[3], values[5], 0, 0, 1);
                        break;
                    case "translate" when values.Count >= 1:
                        step = SKMatrix.CreateTranslation(values[0], values.Count > 1 ? values[1] : 0);
                        break;
                    case "scale" when values.Count >= 1:
                        step = SKMatrix.CreateScale(values[0], values.Count > 1 ? values[1] : values[0]);
                        break;
                    case "rotate" when values.Count >= 1:
                        step = values.Count >= 3
                            ? SKMatrix.CreateRotationDegrees(values[0], values[1], values[2])
                            : SKMatrix.CreateRotationDegrees(values[0]);
                        break;
                    case "skewX" when values.Count == 1:
                        step = SKMatrix.CreateSkew((float)Math.Tan(values[0] * Math.PI / 180), 0);
                        break;
                    case "skewY" when values.Count == 1:
                        step = SKMatrix.CreateSkew(0, (float)Math.Tan(values[0] * Math.PI / 180));
                        break;
                    default:
                        continue;
                }

                result = result.PreConcat(step);
            }

            return result;
        }

        private bool TryParsePaint(string text, out SKColor? color)
        {
            color = null;
            if (text == "none")
            {
                return true;
            }

            var url = Regex.Match(text, @"url\(\s*#([^)\s]+)\s*\)");
            if (url.Success)
            {
                if (_gradientColors.TryGetValue(url.Groups[1].Value, out var stopColor))
                {
                    color = stopColor;
                }

                return true;
            }

            if (TryParseColor(text, out var parsed))
            {
                color = parsed;
                return true;
            }

            return false;
        }

        private static bool TryParseColor(string text, out SKColor color)
        {
            if (text == "currentColor")
            {
                color = SKColors.Black;
                return true;
            }

            if (text.StartsWith("rgb", StringComparison.OrdinalIgnoreCase))
            {
                var numbers = ReadNumbers(text);
                if (numbers.Count >= 3)
                {
                    var percent = text.Contains("%");
                    byte Channel(float value) => (byte)Math.Max(0, Math.Min(255, percent ? value * 2.55f : value));
                    var alpha = numbers.Count > 3 ? (byte)Math.Max(0, Math.Min(255, numbers[3] * 255)) : (byte)255;
                    color = new SKColor(Channel(numbers[0]), Channel(numbers[1]), Channel(numbers[2]), alpha);
                    return true;
                }
            }

            return NamedColors.TryGetValue(text, out color) || SKColor.TryParse(text, out color);
        }

        private static SKColor Fade(SKColor color, float opacity)
        {
            return color.WithAlpha((byte)Math.Round(color.Alpha * Math.Max(0, Math.Min(1, opacity))));
        }

        #endregion

        /// <summary>
        /// The inherited presentation properties of an element.
        /// </summary>
        private sealed class PaintState
        {
            public static readonly PaintState Default = new PaintState();

            public SKColor? Fill { get; private set; } = SKColors.Black;
            public SKColor? Stroke { get; private set; }
            public float StrokeWidth { get; private set; } = 1;
            public float Opacity { get; private set; } = 1;
            public float FillOpacity { get; private set; } = 1;
            public float StrokeOpacity { get; private set; } = 1;
            public SKPathFillType FillRule { get; private set; } = SKPathFillType.Winding;
            public SKStrokeCap StrokeCap { get; private set; } = SKStrokeCap.Butt;
            public SKStrokeJoin StrokeJoin { get; private set; } = SKStrokeJoin.Miter;

            /// <summary>
            /// The state of <paramref name="element"/>: this state with the element's own values.
            /// Opacity multiplies down the tree.
            /// </summary>
            public PaintState Inherit(XElement element, SKSvg svg)
            {
                var state = (PaintState)MemberwiseClone();

                var fill = ReadStyle(element, "fill");
                if (fill != null && svg.TryParsePaint(fill, out var fillColor))
                {
                    state.Fill = fillColor;
                }

                var stroke = ReadStyle(element, "stroke");
                if (stroke != null && svg.TryParsePaint(stroke, out var strokeColor))
                {
                    state.Stroke = strokeColor;
                }

                state.StrokeWidth = ReadFloat(element, "stroke-width") ?? state.StrokeWidth;
                state.Opacity *= ReadFloat(element, "opacity") ?? 1;
                state.FillOpacity = ReadFloat(element, "fill-opacity") ?? state.FillOpacity;
                state.StrokeOpacity = ReadFloat(element, "stroke-opacity") ?? state.StrokeOpacity;

                switch (ReadStyle(element, "fill-rule"))
                {
                    case "evenodd": state.FillRule = SKPathFillType.EvenOdd; break;
                    case "nonzero": state.FillRule = SKPathFillType.Winding; break;
                }

                switch (ReadStyle(element, "stroke-linecap"))
                {
                    case "round": state.StrokeCap = SKStrokeCap.Round; break;
                    case "square": state.StrokeCap = SKStrokeCap.Square; break;
                    case "butt": state.StrokeCap = SKStrokeCap.Butt; break;
                }

                switch (ReadStyle(element, "stroke-linejoin"))
                {
                    case "round": state.StrokeJoin = SKStrokeJoin.Round; break;
                    case "bevel": state.StrokeJoin = SKStrokeJoin.Bevel; break;
                    case "miter": state.StrokeJoin = SKStrokeJoin.Miter; break;
                }

                return state;
            }

            private static float? ReadFloat(XElement element, string name)
            {
                var text = ReadStyle(element, name);
                var match = text == null ? null : NumberRegex.Match(text);
                return match != null && match.Success ? float.Parse(match.Value, CultureInfo.InvariantCulture) : (float?)null;
            }
        }
    }
}
