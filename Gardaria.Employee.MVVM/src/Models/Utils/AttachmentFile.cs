/*
 * Represents an attached file as raw bytes plus a name, and derives its kind, its preview and its
 * base64 text from them. TypeFile classifies the file by the last three characters of its name,
 * and IsDoc and Source build on that result. The static factories check their input and create
 * instances from base64 text or from a byte array, while GetBase64Image converts the bytes back to
 * text.
 */
using System;
using System.IO;
using Gardaria.Employee.MVVM.Models.Enums;
using Gardaria.Employee.MVVM.Models.Media.Sources;
using Gardaria.Employee.Staff.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.MVVM.Models.Utils
{
    public class AttachmentFile
    {
        /// <summary>
        /// CreatedDay defaults to the local time at which the instance is created.
        /// </summary>
        private DateTime _createdDay = DateTime.Now;

        public byte[] ByteArray { get; set; }
        public string Name { get; set; }
        public Guid Id { get; set; }
        public bool IsDoc => TypeFile == TypeFileEnum.Doc;
        public bool IsBlocked { get; set; }
        public MediaType MediaType { get; set; }
        public string RemoteUrl { get; set; }
        /// <summary>
        /// Builds a new video source from RemoteUrl on every read.
        /// </summary>
        public UriVideoSource UriVideoSource => new UriVideoSource { Uri = RemoteUrl };
        public DateTime CreatedDay
        {
            get
            {
                return _createdDay;
            }

            set
            {
                _createdDay = value;
            }
        }

        public TypeFileEnum TypeFile
        {
            get
            {
                // A name shorter than three characters cannot hold an extension, so it gives None.
                if (Name == null || Name.Length < 3)
                {
                    return TypeFileEnum.None;
                }

                // The last three characters are upper-cased before comparing. For example,
                // "scan.pdf" gives PDF and so Doc, "Photo.Jpg" gives JPG and so Image, and
                // anything else gives None.
                var extension = Name?.Substring(Name.Length - 3).ToUpper();

                if (extension.Equals("GIF") || extension.Equals("PNG") || extension.Equals("JPG"))
                {
                    return TypeFileEnum.Image;
                }

                if (extension.Equals("PDF"))
                {
                    return TypeFileEnum.Doc;
                }

                return TypeFileEnum.None;
            }
        }

        /// <summary>
        /// Only images get a preview; the stream factory opens a fresh MemoryStream over ByteArray
        /// each time it is called.
        /// </summary>
        public ImageSource Source => (TypeFile == TypeFileEnum.Image) ? ImageSource.FromStream(() => new MemoryStream(ByteArray)) : null;

        public static AttachmentFile FromBase64String(string name, string image, bool isBlocked = false)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Argument is null or empty", nameof(name));
            }

            if (string.IsNullOrWhiteSpace(image))
            {
                throw new ArgumentException("Argument is null or empty", nameof(image));
            }

            // Convert.FromBase64String throws FormatException for text that is not valid base64.
            var bytes = Convert.FromBase64String(image);

            return new AttachmentFile { Name = name, ByteArray = bytes, IsBlocked = isBlocked };
        }

        /// <summary>
        /// Unlike FromBase64String, this sets Id (Guid.Empty by default) and leaves IsBlocked
        /// false.
        /// </summary>
        public static AttachmentFile FromByteArray(string name, byte[] image, Guid id = default)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Argument is null or empty", nameof(name));
            }

            if (image is null || image.Length == 0)
            {
                throw new ArgumentException("Argument is null or empty", nameof(image));
            }

            return new AttachmentFile
            {
                Name = name,
                ByteArray = image,
                Id = id
            };
        }

        public string GetBase64Image()
        {
            // Returns null when no bytes are set.
            if ((ByteArray != null))
            {
                return Convert.ToBase64String(ByteArray);
            }
            return null;
        }
    }
}
