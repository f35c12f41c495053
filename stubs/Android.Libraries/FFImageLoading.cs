// Stand-in for the Android host (FFImageLoading for Android): the image service. A task loads an image's bytes, lets a
// data resolver turn them into a bitmap (an SVG is drawn at the asked size), applies the
// transformations, and puts the result in an image view or hands it back as a drawable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using FFImageLoading.Work;
using SkiaSharp;
using SkiaSharp.Extended.Svg;

namespace FFImageLoading
{
    public interface IImageService
    {
        TaskParameter LoadStream(Func<CancellationToken, Task<Stream>> stream);
    }

    public sealed class ImageService : IImageService
    {
        private ImageService()
        {
        }

        public static IImageService Instance { get; } = new ImageService();

        public TaskParameter LoadStream(Func<CancellationToken, Task<Stream>> stream) => new TaskParameter(stream);
    }

    public static class ColorExtensions
    {
        /// <summary>
        /// A color written as #RGB, #ARGB, #RRGGBB or #AARRGGBB.
        /// </summary>
        public static Color ToColor(this string hexColor)
        {
            var hex = hexColor.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(Array.ConvertAll(hex.ToCharArray(), c => new string(c, 2)));
            }

            return Color.ParseColor("#" + hex);
        }
    }
}

namespace FFImageLoading.Work
{
    /// <summary>
    /// Turns the loaded bytes into a bitmap.
    /// </summary>
    public interface IDataResolver
    {
        Task<SKBitmap> Resolve(Stream stream, CancellationToken token);
    }

    /// <summary>
    /// One image to load: where from, how to decode it and what to do to it.
    /// </summary>
    public class TaskParameter
    {
        private readonly Func<CancellationToken, Task<Stream>> _stream;
        private readonly List<ITransformation> _transformations = new List<ITransformation>();
        private IDataResolver _resolver;

        internal TaskParameter(Func<CancellationToken, Task<Stream>> stream)
        {
            _stream = stream;
        }

        public TaskParameter WithCustomDataResolver(IDataResolver resolver)
        {
            _resolver = resolver;
            return this;
        }

        public TaskParameter Transform(ITransformation transformation)
        {
            _transformations.Add(transformation);
            return this;
        }

        /// <summary>
        /// Loads the image and shows it in the view. A load that fails is logged and leaves the
        /// view as it was.
        /// </summary>
        public async void Into(ImageView imageView)
        {
            try
            {
                var drawable = await AsBitmapDrawableAsync().ConfigureAwait(false);
                imageView.SetImageDrawable(drawable);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("FFImageLoading: image loading failed: " + ex.Message);
            }
        }

        public async Task<Drawables.SelfDisposingBitmapDrawable> AsBitmapDrawableAsync()
        {
            var bitmap = await LoadAsync(CancellationToken.None).ConfigureAwait(false);
            return new Drawables.SelfDisposingBitmapDrawable(new Bitmap(bitmap));
        }

        private async Task<SKBitmap> LoadAsync(CancellationToken token)
        {
            using (var stream = await _stream(token).ConfigureAwait(false))
            {
                var bitmap = _resolver != null
                    ? await _resolver.Resolve(stream, token).ConfigureAwait(false)
                    : SKBitmap.Decode(stream) ?? throw new InvalidDataException("The image could not be decoded");
                foreach (var transformation in _transformations)
                {
                    var transformed = transformation.Transform(bitmap);
                    bitmap.Dispose();
                    bitmap = transformed;
                }

                return bitmap;
            }
        }
    }
}

namespace FFImageLoading.Svg.Platform
{
    /// <summary>
    /// Draws an SVG document at the given size in dp (0 for the document's own proportion).
    /// </summary>
    public class SvgDataResolver : IDataResolver
    {
        public SvgDataResolver(int vectorWidth = 0, int vectorHeight = 0, bool useDipUnits = true)
        {
            VectorWidth = vectorWidth;
            VectorHeight = vectorHeight;
            UseDipUnits = useDipUnits;
        }

        public int VectorWidth { get; }

        public int VectorHeight { get; }

        /// <summary>
        /// When true the size is in dp and is scaled by the display's density.
        /// </summary>
        public bool UseDipUnits { get; }

        public Task<SKBitmap> Resolve(Stream stream, CancellationToken token)
        {
            var svg = new SKSvg();
            var picture = svg.Load(stream);
            var size = svg.CanvasSize;
            if (size.Width <= 0 || size.Height <= 0)
            {
                throw new InvalidDataException("The SVG document has no size");
            }

            var scale = UseDipUnits ? Android.App.Application.Context.Resources.DisplayMetrics.Density : 1f;
            float width = VectorWidth * scale;
            float height = VectorHeight * scale;
            if (width <= 0 && height <= 0)
            {
                width = size.Width;
                height = size.Height;
            }
            else if (width <= 0)
            {
                width = size.Width * height / size.Height;
            }
            else if (height <= 0)
            {
                height = size.Height * width / size.Width;
            }

            var bitmap = new SKBitmap((int)Math.Ceiling(width), (int)Math.Ceiling(height));
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.Transparent);
                canvas.Scale(width / size.Width, height / size.Height);
                canvas.DrawPicture(picture);
            }

            return Task.FromResult(bitmap);
        }
    }
}

namespace FFImageLoading.Drawables
{
    /// <summary>
    /// A bitmap drawable that frees its bitmap when disposed.
    /// </summary>
    public class SelfDisposingBitmapDrawable : BitmapDrawable
    {
        public SelfDisposingBitmapDrawable(Bitmap bitmap) : base(Android.App.Application.Context.Resources, bitmap)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Bitmap?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}

namespace FFImageLoading.Views
{
    /// <summary>
    /// An image view the image service loads into.
    /// </summary>
    public class ImageViewAsync : ImageView
    {
        public ImageViewAsync(Android.Content.Context context) : base(context)
        {
        }

        public ImageViewAsync(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace FFImageLoading.Forms.Platform
{
    /// <summary>
    /// The Android renderer side of CachedImage.
    /// </summary>
    public static class CachedImageRenderer
    {
        /// <summary>
        /// True once Init ran.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        public static bool FastRendererEnabled { get; private set; }

        /// <summary>
        /// Readies CachedImage for the Android host.
        /// </summary>
        public static void Init(bool? enableFastRenderer)
        {
            FastRendererEnabled = enableFastRenderer ?? false;
            IsInitialized = true;
        }
    }
}
