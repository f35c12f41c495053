// Stand-in for the Android host (Mono.Android): java.io files, kept on this machine's file system.
using System.IO;
using System.Linq;

namespace Java.IO
{
    /// <summary>
    /// A path on the file system (java.io.File).
    /// </summary>
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public string Name => System.IO.Path.GetFileName(Path);

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        /// <summary>
        /// The files and folders in this folder, or null when it is no folder.
        /// </summary>
        public File[] ListFiles()
        {
            if (!Directory.Exists(Path))
            {
                return null;
            }

            return Directory.GetFileSystemEntries(Path).OrderBy(p => p).Select(p => new File(p)).ToArray();
        }

        public override string ToString() => Path;
    }

    /// <summary>
    /// Reads a file's bytes in order (java.io.FileInputStream).
    /// </summary>
    public class FileInputStream : Java.Lang.Object
    {
        private readonly FileStream _stream;

        public FileInputStream(File file) : this(file.Path)
        {
        }

        public FileInputStream(string path)
        {
            _stream = System.IO.File.OpenRead(path);
        }

        /// <summary>
        /// Fills the buffer from the file and returns how many bytes were read, or -1 at the end.
        /// </summary>
        public int Read(byte[] buffer)
        {
            var read = _stream.Read(buffer, 0, buffer.Length);
            return read == 0 && buffer.Length > 0 ? -1 : read;
        }

        public void Close()
        {
            _stream.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _stream.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message)
        {
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}
