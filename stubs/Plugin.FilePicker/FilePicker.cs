// Stand-in for Plugin.FilePicker: saving a file to the device's storage. On this machine that
// storage is the Documents folder under the app's data folder (GARDARIA_APP_DATA, default
// "Gardaria.Employee" in the user's local app-data folder).
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        private static readonly Lazy<IFilePicker> _current = new Lazy<IFilePicker>(() => new FolderFilePicker());

        public static IFilePicker Current => _current.Value;
    }

    internal class FolderFilePicker : IFilePicker
    {
        private const string AppDataVariable = "GARDARIA_APP_DATA";

        /// <summary>
        /// Writes the file's content as Documents/&lt;FileName&gt;, replacing a file of that name;
        /// false when it cannot be written.
        /// </summary>
        public Task<bool> SaveFile(FileData fileToSave)
        {
            try
            {
                var folder = Path.Combine(AppDataDirectory, "Documents");
                Directory.CreateDirectory(folder);

                using (var source = fileToSave.GetStream())
                using (var target = File.Create(Path.Combine(folder, Path.GetFileName(fileToSave.FileName))))
                {
                    source.CopyTo(target);
                }

                return Task.FromResult(true);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return Task.FromResult(false);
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

namespace Plugin.FilePicker.Abstractions
{
    public interface IFilePicker
    {
        Task<bool> SaveFile(FileData fileToSave);
    }

    /// <summary>
    /// A file by name, with its content read through the given stream source.
    /// </summary>
    public class FileData
    {
        private readonly Func<Stream> _streamGetter;

        public FileData(string filePath, string fileName, Func<Stream> streamGetter)
        {
            FilePath = filePath;
            FileName = fileName;
            _streamGetter = streamGetter;
        }

        public string FilePath { get; }

        public string FileName { get; }

        /// <summary>
        /// The stream from the stream source, rewound to its start when it can seek.
        /// </summary>
        public Stream GetStream()
        {
            var stream = _streamGetter();
            if (stream.CanSeek)
                stream.Position = 0;

            return stream;
        }
    }
}
