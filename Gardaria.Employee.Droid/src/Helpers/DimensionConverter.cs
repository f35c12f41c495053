/*
 * Converts between density-independent pixels and physical pixels. It uses the default display's
 * density, which is read again through the window manager service on every call.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Java.Lang;
using Math = System.Math;

namespace Gardaria.Employee.Droid.Helpers
{
    public static class DimensionConverter
    {
        public static int ConvertDpToPx(int dp)
        {
            var densityFactor = GetDensityFactor();

            // Rounds up, so at density 2.625 a 10 dp value gives 26.25 and returns 27 px.
            return (int)Math.Ceiling(dp * densityFactor);
        }

        public static float ConvertPxToDp(int px)
        {
            var densityFactor = GetDensityFactor();

            // Also rounds up, so the result is a whole number even though the return type is
            // float.
            return (int)Math.Ceiling(px / densityFactor);
        }

        public static float GetDensityFactor()
        {
            var windowManager = Application.Context.GetSystemService(Context.WindowService).JavaCast<Android.Views.IWindowManager>();
            var metrics = new DisplayMetrics();
            windowManager.DefaultDisplay.GetMetrics(metrics);

            return metrics.Density;
        }


    }
}
