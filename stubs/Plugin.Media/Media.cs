// Stand-in for Plugin.Media: the device's camera and photo gallery. On this machine both hand back
// the file the GARDARIA_PICK_FILE setting names (unset: the user cancelled, and there is no
// camera). A taken photo is stored, as on a device, under the app's data folder
// (GARDARIA_APP_DATA, default "Gardaria.Employee" in the user's local app-data folder): in
// Pictures/<Directory>/<Name>, and with SaveToAlbum also in Album/<Directory>/<Name>.
// Photos are handed back as they are: no resizing, compression or rotation.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        private static readonly Lazy<IMedia> _current = new Lazy<IMedia>(() => new FileMedia());

        public static IMedia Current => _current.Value;
    }

    internal class FileMedia : IMedia
    {
        private const string PickFileVariable = "GARDARIA_PICK_FILE";
        private const string AppDataVariable = "GARDARIA_APP_DATA";

        /// <summary>
        /// A camera exists while the setting names a file for it to take.
        /// </summary>
        public bool IsCameraAvailable => PickFile != null;

        public bool IsTakePhotoSupported => true;

        public bool IsPickPhotoSupported => true;

        /// <summary>
        /// Makes the folders photos are stored in.
        /// </summary>
        public Task<bool> Initialize()
        {
            Directory.CreateDirectory(Path.Combine(AppDataDirectory, "Pictures"));
            return Task.FromResult(true);
        }

        /// <summary>
        /// The named file itself, as both path and album path; null when none is named.
        /// </summary>
        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            var source = ExistingPickFile();
            return Task.FromResult(source == null ? null : new MediaFile(source, source));
        }

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var source = ExistingPickFile();
            if (source == null)
                return Task.FromResult<MediaFile>(null);

            var name = string.IsNullOrEmpty(options?.Name)
                ? "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + Path.GetExtension(source)
                : options.Name;
            var directory = options?.Directory ?? string.Empty;

            var path = Store(source, Path.Combine(AppDataDirectory, "Pictures", directory), name);
            var albumPath = options?.SaveToAlbum == true
                ? Store(source, Path.Combine(AppDataDirectory, "Album", directory), name)
                : null;

            return Task.FromResult(new MediaFile(path, albumPath));
        }

        private static string Store(string source, string folder, string name)
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            File.Copy(source, path, true);
            return path;
        }

        /// <summary>
        /// Null when unset; a named file that does not exist fails.
        /// </summary>
        private static string ExistingPickFile()
        {
            var path = PickFile;
            if (path != null && !File.Exists(path))
                throw new FileNotFoundException("The file named by " + PickFileVariable + " does not exist.", path);

            return path;
        }

        private static string PickFile
        {
            get
            {
                var file = Environment.GetEnvironmentVariable(PickFileVariable);
                return string.IsNullOrWhiteSpace(file) ? null : Path.GetFullPath(file);
            }
        }

        private static string AppDataDirectory
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(AppDataVariable);
                if (!string.IsNullOrWhiteSpace(folder))
                    return folder;

                var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return Path.Combine(string.IsNullOrEmpty(localAppData) ? Path.GetTempPath() : localAppData, "Gardaria.Employee");
            }
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsCameraAvailable { get; }

        bool IsTakePhotoSupported { get; }

        bool IsPickPhotoSupported { get; }

        Task<bool> Initialize();

        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);

        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }

    public enum PhotoSize
    {
        Medium,
        Large,
        Full,
        MaxWidthHeight
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;

        /// <summary>
        /// Longest side in pixels, with PhotoSize.MaxWidthHeight.
        /// </summary>
        public int? MaxWidthHeight { get; set; }
    }

    public class StoreCameraMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;

        /// <summary>
        /// Sub-folder the photo is stored in.
        /// </summary>
        public string Directory { get; set; }

        /// <summary>
        /// File name of the photo; a dated name when empty.
        /// </summary>
        public string Name { get; set; }

        public int CompressionQuality { get; set; } = 100;

        public bool SaveMetaData { get; set; } = true;

        /// <summary>
        /// Percent of full size for a custom-sized photo.
        /// </summary>
        public int CustomPhotoSize { get; set; } = 100;

        public bool SaveToAlbum { get; set; }
    }

    /// <summary>
    /// A picked or taken photo; each stream is a new read of the file.
    /// </summary>
    public class MediaFile : IDisposable
    {
        private bool _disposed;

        public MediaFile(string path, string albumPath)
        {
            Path = path;
            AlbumPath = albumPath;
        }

        public string Path { get; }

        public string AlbumPath { get; }

        public Stream GetStream()
        {
            if (_disposed)
                throw new ObjectDisposedException(nameof(MediaFile));

            return File.OpenRead(Path);
        }

        /// <summary>
        /// The photo upright for external storage; photos here are kept as they were given.
        /// </summary>
        public Stream GetStreamWithImageRotatedForExternalStorage() => GetStream();

        public void Dispose()
        {
            _disposed = true;
        }
    }
}
