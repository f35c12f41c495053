// Stand-in for FFImageLoading.Svg.Forms: the image view for SVG images.
using System.IO;
using FFImageLoading.Forms;
using SkiaSharp;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    /// <summary>
    /// A CachedImage that also reads SVG documents given through plain sources (stream, file or
    /// URI), telling them from encoded pictures by their content.
    /// </summary>
    public class SvgCachedImage : CachedImage
    {
        internal override SKBitmap Decode(ImageSource source, Stream stream)
        {
            if (source is SvgImageSource)
            {
                return base.Decode(source, stream);
            }

            byte[] data;
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                data = copy.ToArray();
            }

            using (var buffer = new MemoryStream(data))
            {
                return SvgRasterizer.LooksLikeSvg(data) ? SvgRasterizer.Rasterize(buffer) : base.Decode(source, buffer);
            }
        }
    }
}
