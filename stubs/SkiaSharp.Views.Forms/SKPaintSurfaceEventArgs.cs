// Stand-in for SkiaSharp.Views.Forms: the surface handed to a PaintSurface handler.
using System;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        /// <summary>
        /// The surface to draw on; its canvas is <c>Surface.Canvas</c>.
        /// </summary>
        public SKSurface Surface { get; }

        /// <summary>
        /// Size and pixel format of the surface, in pixels.
        /// </summary>
        public SKImageInfo Info { get; }
    }
}
