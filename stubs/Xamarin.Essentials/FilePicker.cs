// Stand-in for Xamarin.Essentials: FilePicker. On this machine the user's pick is the file the
// GARDARIA_PICK_FILE setting names; unset means the user cancelled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FilePicker
    {
        /// <summary>
        /// Null when nothing is picked or the named file is not of the allowed types (the picker
        /// would not have offered it); a named file that does not exist fails.
        /// </summary>
        public static Task<FileResult> PickAsync(PickOptions options = null)
        {
            var path = StandInSettings.PickFile;
            if (path == null)
                return Task.FromResult<FileResult>(null);

            if (!File.Exists(path))
                throw new FileNotFoundException("The file named by " + StandInSettings.PickFileVariable + " does not exist.", path);

            var fileTypes = options?.FileTypes;
            if (fileTypes != null && !fileTypes.Allows(path))
                return Task.FromResult<FileResult>(null);

            return Task.FromResult(new FileResult(path));
        }
    }

    public class PickOptions
    {
        /// <summary>
        /// Null allows any file.
        /// </summary>
        public FilePickerFileType FileTypes { get; set; }
    }

    /// <summary>
    /// The file types a pick allows, by file extension.
    /// </summary>
    public class FilePickerFileType
    {
        private readonly IReadOnlyList<string> _extensions;

        public FilePickerFileType(IEnumerable<string> extensions)
        {
            _extensions = extensions.Select(e => e.StartsWith(".") ? e : "." + e).ToList();
        }

        public static FilePickerFileType Pdf { get; } = new FilePickerFileType(new[] { ".pdf" });

        internal bool Allows(string path)
        {
            var extension = Path.GetExtension(path);
            return _extensions.Any(e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// A picked file.
    /// </summary>
    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }

        public string FileName => Path.GetFileName(FullPath);

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }
}
