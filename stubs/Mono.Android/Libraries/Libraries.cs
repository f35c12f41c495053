// Stand-in for the Android host (Com.Airbnb.Lottie and SkiaSharp.Views.Android bindings): the Lottie
// animation view and SkiaSharp's canvas view. The canvas view paints its surface (OnPaintSurface)
// once laid out to a size, and when invalidated then.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.Airbnb.Lottie
{
    /// <summary>
    /// Shows a Lottie animation; it keeps the animation its layout names and whether it plays.
    /// </summary>
    public class LottieAnimationView : ImageView
    {
        public LottieAnimationView(Context context) : base(context)
        {
        }

        public LottieAnimationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs != null)
            {
                AnimationName = attrs.GetAttributeValue(null, "lottie_fileName");
                IsAnimating = attrs.GetAttributeValue(null, "lottie_autoPlay") == "true";
            }
        }

        protected LottieAnimationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The asset file of the animation, or null.
        /// </summary>
        public string AnimationName { get; private set; }

        /// <summary>
        /// True when the layout asks it to play on its own (lottie_autoPlay).
        /// </summary>
        public bool IsAnimating { get; private set; }
    }
}

namespace SkiaSharp.Views.Android
{
    public static class AndroidExtensions
    {
        public static SKColor ToSKColor(this global::Android.Graphics.Color color) => new SKColor(color.R, color.G, color.B, color.A);
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }

    /// <summary>
    /// A view the app draws with SkiaSharp in OnPaintSurface.
    /// </summary>
    public class SKCanvasView : global::Android.Views.View
    {
        public SKCanvasView(Context context) : base(context)
        {
        }

        public SKCanvasView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected SKCanvasView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>
        /// When true the surface is sized in device-independent units rather than pixels.
        /// </summary>
        public bool IgnorePixelScaling { get; set; }

        /// <summary>
        /// The size of the surface last painted.
        /// </summary>
        public SKSize CanvasSize { get; private set; }

        /// <summary>
        /// Marks the view for drawing and, once it has a size, paints its surface.
        /// </summary>
        public new void Invalidate()
        {
            base.Invalidate();
            if (Width <= 0 || Height <= 0)
            {
                return;
            }

            var density = Resources.DisplayMetrics.Density;
            var width = IgnorePixelScaling ? (int)(Width / density) : Width;
            var height = IgnorePixelScaling ? (int)(Height / density) : Height;
            var info = new SKImageInfo(width, height);
            using (var surface = SKSurface.Create(info))
            {
                CanvasSize = new SKSize(width, height);
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
            }
        }

        /// <summary>
        /// A view laid out anew is drawn before it can be touched: the surface is painted at its
        /// size.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);
            if (changed)
            {
                Invalidate();
            }
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }
    }
}
