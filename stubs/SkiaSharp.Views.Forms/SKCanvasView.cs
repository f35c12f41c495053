// Stand-in for SkiaSharp.Views.Forms: a view whose content is painted by its PaintSurface handlers.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    /// <summary>
    /// Whenever the view gets a size, or <see cref="InvalidateSurface"/> is called on a sized view,
    /// a raster surface of the view's size in pixels is made and handed to
    /// <see cref="PaintSurface"/>. The painted surface is shown nowhere: nothing is drawn on screen.
    /// </summary>
    public class SKCanvasView : View
    {
        public static readonly BindableProperty IgnorePixelScalingProperty = BindableProperty.Create(
            nameof(IgnorePixelScaling),
            typeof(bool),
            typeof(SKCanvasView),
            false,
            propertyChanged: (bindable, oldValue, newValue) => ((SKCanvasView)bindable).InvalidateSurface());

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>
        /// When true the surface is sized in device-independent units instead of pixels.
        /// </summary>
        public bool IgnorePixelScaling
        {
            get { return (bool)GetValue(IgnorePixelScalingProperty); }
            set { SetValue(IgnorePixelScalingProperty, value); }
        }

        /// <summary>
        /// Size in pixels of the surface painted last; empty before the first paint.
        /// </summary>
        public SKSize CanvasSize { get; private set; }

        /// <summary>
        /// Paints the view again at its current size; does nothing before it has one.
        /// </summary>
        public void InvalidateSurface()
        {
            if (Width <= 0 || Height <= 0)
            {
                return;
            }

            var scale = IgnorePixelScaling ? 1d : Device.Info.ScalingFactor;
            var info = new SKImageInfo(
                Math.Max(1, (int)Math.Ceiling(Width * scale)),
                Math.Max(1, (int)Math.Ceiling(Height * scale)));

            using (var surface = SKSurface.Create(info))
            {
                CanvasSize = new SKSize(info.Width, info.Height);
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
            }
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }
}
