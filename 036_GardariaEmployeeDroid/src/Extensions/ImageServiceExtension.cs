using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using FFImageLoading;
using FFImageLoading.Work;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Helpers;

namespace Gardaria.Employee.Forms.Extensions
{
    /// <summary>
    /// Loads the images embedded in the resource assemblies into native views.
    /// </summary>
    public static class ImageServiceExtension
    {
        /// <summary>
        /// A load of the image <paramref name="fileName"/> ("arrow_right.svg") embedded in the
        /// assembly <paramref name="resourceAssembly"/> names; the file is opened when the load
        /// runs and a file that is not embedded fails the load.
        /// </summary>
        public static TaskParameter LoadFileFromAssembly(this IImageService imageService, ResourceAssembly resourceAssembly, string fileName)
        {
            var assembly = EmbeddedImages.GetAssembly(ToImageSet(resourceAssembly));
            return imageService.LoadStream(token => Task.FromResult(OpenEmbeddedFile(assembly, fileName)));
        }

        /// <summary>
        /// The Android app's names of the Notify image set are the Notify images; the others
        /// name their own set (Droid and Images fall back to Core).
        /// </summary>
        private static ResourceAssembly ToImageSet(ResourceAssembly resourceAssembly)
        {
            switch (resourceAssembly)
            {
                case ResourceAssembly.NotifyDroid:
                case ResourceAssembly.Calendar:
                case ResourceAssembly.GardariaEmployeeNotify:
                    return ResourceAssembly.Notify;
                default:
                    return resourceAssembly;
            }
        }

        private static Stream OpenEmbeddedFile(Assembly assembly, string fileName)
        {
            var resourceName = EmbeddedImages.FindResourceName(assembly, fileName)
                ?? throw new FileNotFoundException($"The image {fileName} is not embedded in {assembly.GetName().Name}.", fileName);
            return assembly.GetManifestResourceStream(resourceName);
        }
    }
}
