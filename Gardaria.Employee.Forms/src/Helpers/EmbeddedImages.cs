using System;
using System.IO;
using System.Linq;
using System.Reflection;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Helpers
{
    /// <summary>
    /// Finds the images embedded in the resource assemblies: Core is Gardaria.Employee.Resources,
    /// Notify (and the Android names of its set: NotifyDroid, Calendar, GardariaEmployeeNotify) is
    /// Gardaria.Employee.Notify.Resources and Staff is Gardaria.Employee.Staff.Resources.
    /// An image is stored under a name ending in ".Images.{file}".
    /// </summary>
    public static class EmbeddedImages
    {
        public static Assembly GetAssembly(ResourceAssembly resourceAssembly)
        {
            switch (resourceAssembly)
            {
                case ResourceAssembly.Notify:
                case ResourceAssembly.NotifyDroid:
                case ResourceAssembly.Calendar:
                case ResourceAssembly.GardariaEmployeeNotify:
                    return typeof(Notify.Resources.AppResources).GetTypeInfo().Assembly;
                case ResourceAssembly.Staff:
                    return typeof(Staff.Resources.AppResources).GetTypeInfo().Assembly;
                default:
                    return typeof(Resources.AppResources).GetTypeInfo().Assembly;
            }
        }

        /// <summary>
        /// The full resource name of <paramref name="file"/> in <paramref name="assembly"/>, or
        /// null when it holds no such image.
        /// </summary>
        public static string FindResourceName(Assembly assembly, string file)
        {
            if (assembly == null || string.IsNullOrWhiteSpace(file))
            {
                return null;
            }

            return assembly.GetManifestResourceNames().FirstOrDefault(o => o.EndsWith($".Images.{file}", StringComparison.Ordinal));
        }

        /// <summary>
        /// An image source that reads the embedded file each time it is loaded: an SVG source for
        /// ".svg" files, a plain stream source otherwise; null when the image is not embedded.
        /// </summary>
        public static ImageSource GetImageSource(ResourceAssembly resourceAssembly, string file)
        {
            var assembly = GetAssembly(resourceAssembly);
            var resourceName = FindResourceName(assembly, file);
            if (resourceName == null)
            {
                return null;
            }

            Func<Stream> open = () => assembly.GetManifestResourceStream(resourceName);
            return file.EndsWith(".svg", StringComparison.OrdinalIgnoreCase)
                ? SvgImageSource.FromStream(open)
                : ImageSource.FromStream(open);
        }
    }
}
