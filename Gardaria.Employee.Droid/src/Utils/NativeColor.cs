/*
 * Holds the app's named colors as static Android Color values, parsed from hex strings when the
 * class is first used. The palette has yellow, grey, turquoise, purple, olive and red groups, each
 * with default, dark and light shades. It also has a greyscale series plus white, black and
 * transparent.
 */
using Android.Graphics;

namespace Gardaria.Employee.Droid.Utils
{
    public static class NativeColor
    {

        /// <summary>
        /// These fields are static but not readonly, so an assignment anywhere changes the color
        /// for every later reader.
        /// </summary>
        public static Color PrimaryYellowDefault = Color.ParseColor("#FFCC00");
        public static Color PrimaryYellowDark = Color.ParseColor("#E5B700");
        public static Color PrimaryYellowLight = Color.ParseColor("#FFEA99");

        public static Color PrimaryGreyDefault = Color.ParseColor("#4D4D4D");
        public static Color PrimaryGreyDark = Color.ParseColor("#333333");
        public static Color PrimaryGreyLight = Color.ParseColor("#DDDDDD");

        public static Color SecondaryTurquoiseDefault = Color.ParseColor("#0DA398");
        public static Color SecondaryTurquoiseDark = Color.ParseColor("#09716A");
        public static Color SecondaryTurquoiseLight = Color.ParseColor("#DBF1F0");

        public static Color SecondaryPurpleDefault = Color.ParseColor("#732F96");
        public static Color SecondaryPurpleDark = Color.ParseColor("#502068");
        public static Color SecondaryPurpleLight = Color.ParseColor("#F1EAF4");

        public static Color SecondaryOliveDefault = Color.ParseColor("#999900");
        public static Color SecondaryOliveDark = Color.ParseColor("#6A6A00");
        public static Color SecondaryOliveLight = Color.ParseColor("#F0F0D9");

        public static Color SecondaryRedDefault = Color.ParseColor("#F43A38");
        public static Color SecondaryRedDark = Color.ParseColor("#AA2827");
        public static Color SecondaryRedLight = Color.ParseColor("#FEE2E1");

        public static Color Greyscale0 = Color.ParseColor("#FFFFFF");
        public static Color Greyscale1 = Color.ParseColor("#F7F7F7");
        public static Color Greyscale2 = Color.ParseColor("#F3F3F3");
        /// <summary>
        /// Some greyscale entries parse the same strings as primary grey shades: Greyscale3 matches
        /// PrimaryGreyLight, Greyscale6 matches PrimaryGreyDefault and Greyscale7 matches
        /// PrimaryGreyDark. They are equal values held in separate fields.
        /// </summary>
        public static Color Greyscale3 = Color.ParseColor("#DDDDDD");
        public static Color Greyscale4 = Color.ParseColor("#CCCCCC");
        public static Color Greyscale5 = Color.ParseColor("#999999");
        public static Color Greyscale6 = Color.ParseColor("#4D4D4D");
        public static Color Greyscale7 = Color.ParseColor("#333333");
        public static Color Greyscale8 = Color.ParseColor("#000000");
        public static Color Greyscale20 = Color.ParseColor("#454545");
        public static Color Greyscale21 = Color.ParseColor("#DCDCDC");
        public static Color Greyscale22 = Color.ParseColor("#E7E7E7");
        public static Color Greyscale23 = Color.ParseColor("#E5E5E5");

        /// <summary>
        /// White parses the same value as Greyscale0, written in lower case; Black and Clear use
        /// Android's built-in constants instead of parsing.
        /// </summary>
        public static Color White = Color.ParseColor("#ffffff");
        public static Color Black = Color.Black;
        public static Color Clear = Color.Transparent;
    }
}
