// Stand-in for SkiaSharp.Views.Forms: conversions between Xamarin.Forms and SkiaSharp values.
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public static class Extensions
    {
        /// <summary>
        /// The same colour as an SKColor, each channel rounded to a byte.
        /// </summary>
        public static SKColor ToSKColor(this Color color)
        {
            return new SKColor(ToByte(color.R), ToByte(color.G), ToByte(color.B), ToByte(color.A));
        }

        private static byte ToByte(double channel)
        {
            return (byte)System.Math.Round(System.Math.Max(0d, System.Math.Min(1d, channel)) * 255d);
        }
    }
}
