// Stand-in for FFImageLoading.Svg.Forms: draws an SVG document into a bitmap of its own size.
using System;
using System.IO;
using SkiaSharp;
using SkiaSharp.Extended.Svg;

namespace FFImageLoading.Svg.Forms
{
    internal static class SvgRasterizer
    {
        /// <summary>
        /// The document in <paramref name="stream"/> drawn at its canvas size, one pixel per user
        /// unit; null when the document has no size.
        /// </summary>
        public static SKBitmap Rasterize(Stream stream)
        {
            var svg = new SKSvg();
            var picture = svg.Load(stream);
            var width = (int)Math.Ceiling(svg.CanvasSize.Width);
            var height = (int)Math.Ceiling(svg.CanvasSize.Height);
            if (width <= 0 || height <= 0)
            {
                return null;
            }

            var bitmap = new SKBitmap(width, height);
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.Transparent);
                canvas.DrawPicture(picture);
            }

            return bitmap;
        }

        /// <summary>
        /// True when the data starts, after any byte order mark and white space, with '&lt;',
        /// as an XML document does and an encoded picture never does.
        /// </summary>
        public static bool LooksLikeSvg(byte[] data)
        {
            var index = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            while (index < data.Length && char.IsWhiteSpace((char)data[index]))
            {
                index++;
            }

            return index < data.Length && data[index] == (byte)'<';
        }
    }
}
