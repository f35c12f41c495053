/*
 * Uploads an image through the notify API, taking either a JSON-serialized FileImage or the object
 * itself. The text form is deserialized and passed to the object form, which decodes the base64
 * File content into a memory stream and sends it with a file name built from Name and Extension.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.BL.IManagement;
using Newtonsoft.Json;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementImages : ManagementNotifyBase, IManagementImages
    {
        /// <summary>
        /// Text entry point; empty or whitespace input throws ArgumentNullException before any
        /// deserialization.
        /// </summary>
        public async Task<string> SaveImage(string fileSerialized, string token, string guid = null)
        {
            if (string.IsNullOrWhiteSpace(fileSerialized))
            {
                throw new ArgumentNullException("fileSerialized", "Please pass a serialzed FileImage");
            }

            var fileInfo = JsonConvert.DeserializeObject<FileImage>(fileSerialized);
            return await SaveImage(fileInfo, token, guid);
        }

        public async Task<string> SaveImage(FileImage fileInfo, string token, string guid = null)
        {
            if (fileInfo == null)
            {
                throw new ArgumentNullException("fileInfo", "Please pass a FileImage object");
            }

            if (string.IsNullOrWhiteSpace(fileInfo.File))
            {
                throw new ArgumentException("Main param $File of the object fileInfo should be initalized");
            }

            // Convert.FromBase64String throws FormatException for content that is not valid
            // base64; the stream is disposed only after the awaited upload completes.
            using (var file = new MemoryStream(Convert.FromBase64String(fileInfo.File)))
            {
                return await SendFile(fileInfo, file, token, guid);
            }
        }

        private Task<string> SendFile(FileImage fileInfo, MemoryStream file, string token, string guid)
        {
            // Path.GetFileName keeps only the last path segment, so Name "dir/photo" with
            // Extension ".jpg" gives "photo.jpg".
            var fileName = Path.GetFileName(fileInfo.Name + fileInfo.Extension);

            // The task is returned without awaiting here; the caller awaits it inside its using
            // block, so the stream stays open for the whole upload.
            return _apiNotify.SendImageAsync(fileInfo.Name, fileName, file, guid, token);
        }
    }
}
