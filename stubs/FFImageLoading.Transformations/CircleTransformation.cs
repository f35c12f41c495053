// Stand-in for FFImageLoading.Transformations: crops an image to a circle, with an optional border.
using System;
using System.Globalization;
using FFImageLoading.Work;
using SkiaSharp;

namespace FFImageLoading.Transformations
{
    /// <summary>
    /// Takes the centred square of the image, keeps the circle inside it (the corners become
    /// transparent) and draws a ring of <see cref="BorderSize"/> pixels in
    /// <see cref="BorderHexColor"/> along its edge.
    /// </summary>
    public class CircleTransformation : ITransformation
    {
        /// <summary>
        /// Width of the ring in pixels; 0 draws none.
        /// </summary>
        public double BorderSize { get; set; }

        /// <summary>
        /// Colour of the ring as #RGB, #RRGGBB or #AARRGGBB.
        /// </summary>
        public string BorderHexColor { get; set; } = "#000000";

        public string Key => string.Format(CultureInfo.InvariantCulture, "CircleTransformation,borderSize={0},borderHexColor={1}", BorderSize, BorderHexColor);

        public SKBitmap Transform(SKBitmap source)
        {
            var size = Math.Min(source.Width, source.Height);
            var result = new SKBitmap(new SKImageInfo(size, size, SKColorType.Rgba8888, SKAlphaType.Premul));
            var radius = size / 2f;

            using (var canvas = new SKCanvas(result))
            using (var clip = new SKPath())
            {
                canvas.Clear(SKColors.Transparent);
                clip.AddCircle(radius, radius, radius);
                canvas.ClipPath(clip, SKClipOperation.Intersect, true);

                var sourceRect = SKRect.Create((source.Width - size) / 2f, (source.Height - size) / 2f, size, size);
                using (var paint = new SKPaint { IsAntialias = true, FilterQuality = SKFilterQuality.Medium })
                {
                    canvas.DrawBitmap(source, sourceRect, SKRect.Create(size, size), paint);
                }

                if (BorderSize > 0)
                {
                    if (!SKColor.TryParse(BorderHexColor, out var color))
                    {
                        throw new FormatException($"CircleTransformation: '{BorderHexColor}' is not a hex colour.");
                    }

                    var width = (float)BorderSize;
                    using (var border = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = width, Color = color })
                    {
                        canvas.DrawCircle(radius, radius, Math.Max(0, radius - width / 2f), border);
                    }
                }
            }

            return result;
        }
    }
}
