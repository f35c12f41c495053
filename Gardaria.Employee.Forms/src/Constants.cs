/*
 * Holds the resource names of the toolbar Wi-Fi on and off icons as compile-time constants.
 */
namespace Gardaria.Employee.Forms
{
    public class Constants
    {
        public const string WifiOnIcon = "toolbar_wifi_on";
        public const string WifiOffIcon = "toolbar_wifi_off";
        public const string WifiOffBlackIcon = "wifi-desactivado_black.svg";
    }
}
