/*
 * Wraps an image file by its path and an optional album path, and derives a display name and a
 * short extension from them. Dispose clears only the Path and File strings.
 */
using System;
using System.IO;

namespace Gardaria.Employee.Entities.DataModel
{
    public class FileImage : IDisposable
    {
        public string Path { get; set; }
        public string AlbumPath { get; set; }
        /// <summary>
        /// Uses the file name of AlbumPath whenever AlbumPath is non-empty, else the file name of
        /// Path.
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(AlbumPath))
                {
                    return System.IO.Path.GetFileName(Path);
                }
                return System.IO.Path.GetFileName(AlbumPath);
            }
        }
        public string Extension => GetExtension(Path);
        public string File { get; set; }
        

        public void Dispose()
        {
            Path = null;
            File = null;
        }

        #region Privates

        /// <summary>
        /// Returns the extension with its dot, cut to four characters and lowercased when it is
        /// longer than three: 'photo.JPEG' gives '.JPEG' then '.jpe', 'a.PNG' gives '.png', and
        /// 'a.py' stays '.py' with its case kept. A null or empty path gives an empty string.
        /// </summary>
        private static string GetExtension(string extension)
        {
            if (string.IsNullOrEmpty(extension))
                return "";
            extension = System.IO.Path.GetExtension(extension);
            if (extension.Length > 3)
            {
                extension = extension.Substring(0, 4).ToLower();
            }
            return extension;
        }

        #endregion Privates


    }
}
