/*
 * Gathers Android helpers: pixel and dp conversion using the display density of the application
 * context resolved through MvvmCross, and building a Bundle from a dictionary.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace Gardaria.Employee.Droid.Utils
{
    public static class Utils
    {
        public static object Locked { get; set; } = new object();

        public static float ConvertPixelsToDp(float pixels)
        {
            var globals = Mvx.IoCProvider.Resolve<IMvxAndroidGlobals>();
            var resources = globals.ApplicationContext.Resources;
            // Truncates to whole dp before returning a float, so 100 px at density 3 gives 33.33
            // and returns 33.
            return (int)(pixels / resources.DisplayMetrics.Density);
        }

        public static float ConvertDpToPixels(float dp)
        {
            var globals = Mvx.IoCProvider.Resolve<IMvxAndroidGlobals>();
            var resources = globals.ApplicationContext.Resources;
            // No rounding here, so 10 dp at density 2.625 gives 26.25 pixels.
            return dp * resources.DisplayMetrics.Density;
        }

        public static Bundle BuildBundle(IDictionary<string, object> parameters)
        {
            Bundle bundle = new Bundle();
            foreach (var item in parameters)
            {
                // The type is read from each value, so a null value throws. Types other than bool,
                // int, double and string are skipped without being added.
                TypeCode tc = Type.GetTypeCode(item.Value.GetType());
                switch (tc)
                {
                    case TypeCode.Boolean:
                        bundle.PutBoolean(item.Key, (bool)item.Value);
                        break;
                    case TypeCode.Int32:
                        bundle.PutInt(item.Key, (int)item.Value);
                        break;
                    case TypeCode.Double:
                        bundle.PutDouble(item.Key, (double)item.Value);
                        break;
                    case TypeCode.String:
                        bundle.PutString(item.Key, item.Value as string);
                        break;
                }
            }
            return bundle;
        }
    }
}
