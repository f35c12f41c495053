// Stand-in for FFImageLoading: conversions between device-independent units and pixels.
using System;
using Xamarin.Forms;

namespace FFImageLoading.Extensions
{
    /// <summary>
    /// Converts with the display density the platform reports to Xamarin.Forms
    /// (<c>Device.Info.ScalingFactor</c>, pixels per device-independent unit).
    /// </summary>
    public static class UnitsExtensions
    {
        public static int DpToPixels(this int dp)
        {
            return DpToPixels((double)dp);
        }

        public static int DpToPixels(this double dp)
        {
            return (int)Math.Round(dp * Device.Info.ScalingFactor);
        }

        public static double PixelsToDp(this int px)
        {
            return PixelsToDp((double)px);
        }

        public static double PixelsToDp(this double px)
        {
            return px / Device.Info.ScalingFactor;
        }
    }
}
