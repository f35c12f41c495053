using System;

namespace Gardaria.Employee.Forms.Helpers
{
    /// <summary>
    /// Converts between device-independent units and the screen's pixels. The platform registers
    /// its helper (which knows the screen density) once, with <see cref="InitializeSingleton"/>;
    /// shared code then uses <see cref="Instance"/>.
    /// </summary>
    public abstract class PlatformHelper
    {
        /// <summary>
        /// How a fractional number of pixels becomes whole.
        /// </summary>
        public enum Rounding
        {
            Round,
            Down,
            Up
        }

        /// <summary>
        /// The platform's helper; throws until one is registered.
        /// </summary>
        public static PlatformHelper Instance { get; private set; }

        /// <summary>
        /// Pixels per device-independent unit (e.g. 3 on a 480 dpi screen).
        /// </summary>
        public abstract double Density { get; }

        public static void InitializeSingleton(PlatformHelper platformHelper)
        {
            Instance = platformHelper ?? throw new ArgumentNullException(nameof(platformHelper));
        }

        /// <summary>
        /// The pixels covering <paramref name="dp"/> units, e.g. 10.5 at density 2 gives 21.
        /// </summary>
        public int DpToPixels(double dp, Rounding rounding = Rounding.Round)
        {
            var pixels = dp * Density;
            switch (rounding)
            {
                case Rounding.Down:
                    return (int)Math.Floor(pixels);
                case Rounding.Up:
                    return (int)Math.Ceiling(pixels);
                default:
                    return (int)Math.Round(pixels, MidpointRounding.AwayFromZero);
            }
        }

        public double PixelsToDp(double pixels)
        {
            return pixels / Density;
        }
    }
}
