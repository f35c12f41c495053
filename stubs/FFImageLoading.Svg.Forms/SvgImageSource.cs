// Stand-in for FFImageLoading.Svg.Forms: an image source holding SVG data.
using System;
using System.IO;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using SkiaSharp;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    /// <summary>
    /// A stream source whose data is an SVG document; image views draw it instead of decoding it.
    /// </summary>
    public class SvgImageSource : StreamImageSource, IVectorImageSource
    {
        /// <summary>
        /// A source that opens a new stream from <paramref name="streamFunc"/> each time it is loaded.
        /// </summary>
        public static SvgImageSource FromStream(Func<Stream> streamFunc)
        {
            return new SvgImageSource { Stream = token => Task.Run(streamFunc, token) };
        }

        SKBitmap IVectorImageSource.Rasterize(Stream stream)
        {
            return SvgRasterizer.Rasterize(stream);
        }
    }
}
