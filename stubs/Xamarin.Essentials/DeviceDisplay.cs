// Stand-in for Xamarin.Essentials: DeviceDisplay. This machine's screen is measured in
// device-independent units already (96 dpi logical pixels), so one unit is one pixel.
namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1.0);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double density)
        {
            Density = density;
        }

        /// <summary>
        /// Pixels per device-independent unit.
        /// </summary>
        public double Density { get; }
    }
}
