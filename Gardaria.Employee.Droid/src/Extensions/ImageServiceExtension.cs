using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using FFImageLoading;
using FFImageLoading.Work;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Helpers;

namespace Gardaria.Employee.Forms.Extensions
{
    /// <summary>
    /// Loads the images embedded in the resource assemblies and in the Android app into native
    /// views.
    /// </summary>
    public static class ImageServiceExtension
    {
        private static readonly ResourceAssembly[] ImageSets = { ResourceAssembly.Core, ResourceAssembly.Notify, ResourceAssembly.Staff };

        /// <summary>
        /// A load of the image <paramref name="fileName"/> ("arrow_right.svg"). It is looked for in
        /// the image set <paramref name="resourceAssembly"/> names first (the Android app's own
        /// sets, Droid, NotifyDroid, Images, Calendar and GardariaEmployeeNotify, are its own
        /// images), then in the app's own images and the other sets. The file is opened when the
        /// load runs; a file embedded nowhere fails the load.
        /// </summary>
        public static TaskParameter LoadFileFromAssembly(this IImageService imageService, ResourceAssembly resourceAssembly, string fileName)
        {
            return imageService.LoadStream(token => Task.FromResult(OpenEmbeddedFile(resourceAssembly, fileName)));
        }

        private static Stream OpenEmbeddedFile(ResourceAssembly resourceAssembly, string fileName)
        {
            var appAssembly = typeof(ImageServiceExtension).Assembly;
            var first = IsAppImageSet(resourceAssembly) ? appAssembly : EmbeddedImages.GetAssembly(resourceAssembly);
            var candidates = new[] { first, appAssembly }.Concat(ImageSets.Select(EmbeddedImages.GetAssembly)).Distinct();

            foreach (var assembly in candidates)
            {
                var resourceName = EmbeddedImages.FindResourceName(assembly, fileName);
                if (resourceName != null)
                {
                    return assembly.GetManifestResourceStream(resourceName);
                }
            }

            throw new FileNotFoundException($"The image {fileName} ({resourceAssembly}) is not embedded.", fileName);
        }

        private static bool IsAppImageSet(ResourceAssembly resourceAssembly)
        {
            return !ImageSets.Contains(resourceAssembly);
        }
    }
}
