// Stand-in for FFImageLoading.Forms: an image source whose data is drawn rather than decoded.
using System.IO;
using SkiaSharp;

namespace FFImageLoading.Forms
{
    /// <summary>
    /// Implemented by sources of vector data (SvgImageSource): CachedImage asks them to turn their
    /// stream into a bitmap instead of decoding it as an encoded picture.
    /// </summary>
    internal interface IVectorImageSource
    {
        SKBitmap Rasterize(Stream stream);
    }
}
