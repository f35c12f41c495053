// Stand-in for FFImageLoading: a change applied to an image after it is decoded.
using SkiaSharp;

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
        /// <summary>
        /// Identifies the transformation and its settings.
        /// </summary>
        string Key { get; }

        /// <summary>
        /// Returns the transformed image as a new bitmap; <paramref name="source"/> is left as it is.
        /// </summary>
        SKBitmap Transform(SKBitmap source);
    }
}
