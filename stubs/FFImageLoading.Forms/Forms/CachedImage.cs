// Stand-in for FFImageLoading.Forms: an image view that loads its source in the background.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Work;
using SkiaSharp;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    /// <summary>
    /// Loads <see cref="Source"/> whenever it changes: opens its stream, decodes it with SkiaSharp
    /// (vector sources draw themselves), downsamples it when asked, applies
    /// <see cref="Transformations"/> in order and raises <see cref="Success"/> with the resulting
    /// size. The bitmap is shown nowhere: the view draws nothing of its own. A source that cannot
    /// be loaded raises nothing and is traced.
    /// </summary>
    public class CachedImage : View
    {
        #region Fields

        private static readonly HttpClient HttpClient = new HttpClient();

        private CancellationTokenSource _loading;

        #endregion

        #region BindableProperties

        public static readonly BindableProperty SourceProperty = BindableProperty.Create(
            nameof(Source),
            typeof(ImageSource),
            typeof(CachedImage),
            default(ImageSource),
            propertyChanged: (bindable, oldValue, newValue) => ((CachedImage)bindable).Load((ImageSource)newValue));

        public static readonly BindableProperty AspectProperty = BindableProperty.Create(
            nameof(Aspect),
            typeof(Aspect),
            typeof(CachedImage),
            Aspect.AspectFit);

        public static readonly BindableProperty DownsampleToViewSizeProperty = BindableProperty.Create(
            nameof(DownsampleToViewSize),
            typeof(bool),
            typeof(CachedImage),
            false);

        public static readonly BindableProperty TransformationsProperty = BindableProperty.Create(
            nameof(Transformations),
            typeof(List<ITransformation>),
            typeof(CachedImage),
            defaultValueCreator: bindable => new List<ITransformation>());

        #endregion

        #region Public Properties

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public Aspect Aspect
        {
            get { return (Aspect)GetValue(AspectProperty); }
            set { SetValue(AspectProperty, value); }
        }

        /// <summary>
        /// When true, an image larger than WidthRequest/HeightRequest is scaled down to fit them,
        /// keeping its proportions.
        /// </summary>
        public bool DownsampleToViewSize
        {
            get { return (bool)GetValue(DownsampleToViewSizeProperty); }
            set { SetValue(DownsampleToViewSizeProperty, value); }
        }

        public List<ITransformation> Transformations
        {
            get { return (List<ITransformation>)GetValue(TransformationsProperty); }
            set { SetValue(TransformationsProperty, value); }
        }

        #endregion

        /// <summary>
        /// Raised once the current source is loaded, with the size of the loaded image.
        /// </summary>
        public event EventHandler<CachedImageEvents.SuccessEventArgs> Success;

        #region Loading

        /// <summary>
        /// Turns the stream of <paramref name="source"/> into a bitmap; null when it is no image.
        /// </summary>
        internal virtual SKBitmap Decode(ImageSource source, Stream stream)
        {
            return source is IVectorImageSource vector ? vector.Rasterize(stream) : SKBitmap.Decode(stream);
        }

        private async void Load(ImageSource source)
        {
            _loading?.Cancel();
            _loading = null;

            if (source == null || source.IsEmpty)
            {
                return;
            }

            var loading = new CancellationTokenSource();
            _loading = loading;
            var token = loading.Token;

            try
            {
                // Loading starts after the caller's current work, as it would once the view is drawn,
                // so handlers attached right after setting the source still hear of it.
                await Task.Yield();

                var transformations = Transformations?.ToArray() ?? new ITransformation[0];
                var maxWidth = WidthRequest;
                var maxHeight = HeightRequest;
                var downsample = DownsampleToViewSize;

                var information = await Task.Run(async () =>
                {
                    using (var stream = await OpenAsync(source, token).ConfigureAwait(false))
                    {
                        if (stream == null)
                        {
                            Trace.TraceWarning($"CachedImage: {source} gave no data.");
                            return null;
                        }

                        var bitmap = Decode(source, stream);
                        if (bitmap == null)
                        {
                            Trace.TraceWarning($"CachedImage: the data of {source} is not an image.");
                            return null;
                        }

                        if (downsample)
                        {
                            bitmap = Replace(bitmap, Downsample(bitmap, maxWidth, maxHeight));
                        }

                        foreach (var transformation in transformations)
                        {
                            token.ThrowIfCancellationRequested();
                            bitmap = Replace(bitmap, transformation.Transform(bitmap));
                        }

                        using (bitmap)
                        {
                            return new ImageInformation(bitmap.Width, bitmap.Height);
                        }
                    }
                }, token);

                if (information != null && !token.IsCancellationRequested)
                {
                    Success?.Invoke(this, new CachedImageEvents.SuccessEventArgs(information));
                }
            }
            catch (OperationCanceledException)
            {
                // A newer source replaced this one.
            }
            catch (Exception ex)
            {
                Trace.TraceError($"CachedImage: loading {source} failed: {ex}");
            }
        }

        private static async Task<Stream> OpenAsync(ImageSource source, CancellationToken token)
        {
            switch (source)
            {
                case IStreamImageSource streamSource:
                    return await streamSource.GetStreamAsync(token).ConfigureAwait(false);
                case FileImageSource fileSource:
                    return File.Exists(fileSource.File) ? File.OpenRead(fileSource.File) : null;
                case UriImageSource uriSource when uriSource.Uri != null:
                    using (var response = await HttpClient.GetAsync(uriSource.Uri, token).ConfigureAwait(false))
                    {
                        response.EnsureSuccessStatusCode();
                        return new MemoryStream(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// The bitmap scaled down to fit the requested width and height (those set), or the same
        /// bitmap when it already fits.
        /// </summary>
        private static SKBitmap Downsample(SKBitmap bitmap, double maxWidth, double maxHeight)
        {
            var scale = 1d;
            if (maxWidth > 0)
            {
                scale = Math.Min(scale, maxWidth / bitmap.Width);
            }

            if (maxHeight > 0)
            {
                scale = Math.Min(scale, maxHeight / bitmap.Height);
            }

            if (scale >= 1d)
            {
                return bitmap;
            }

            var info = new SKImageInfo(Math.Max(1, (int)Math.Round(bitmap.Width * scale)), Math.Max(1, (int)Math.Round(bitmap.Height * scale)));
            return bitmap.Resize(info, SKFilterQuality.Medium) ?? bitmap;
        }

        private static SKBitmap Replace(SKBitmap previous, SKBitmap next)
        {
            if (!ReferenceEquals(previous, next))
            {
                previous.Dispose();
            }

            return next;
        }

        #endregion
    }
}
