using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Services.IServices;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Gardaria.Employee.Services.Services
{
    /// <summary>
    /// Hands mails to the device's mail app. A pending file holds a serialized FileImage, so its
    /// content is written to a temporary file named by the pending file's key (the key the report
    /// body refers to) and attached from there.
    /// </summary>
    public class EMailService : IEMailService
    {
        private const string AttachmentsFolder = "mail-attachments";

        /// <summary>
        /// Returns false when the mail cannot be handed over (no mail app, an attachment that
        /// cannot be written), so the caller keeps its data and tries again later.
        /// </summary>
        public async Task<bool> SendMailAsync(string to, string subject, string body, List<PendingFile> attachments = null)
        {
            try
            {
                await Email.ComposeAsync(CreateMessage(to, subject, body, attachments));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// For data that is lost when it is not sent (e.g. at logout): when the mail app cannot
        /// take the mail, it is opened as a mailto link, which carries the text but no
        /// attachments.
        /// </summary>
        public async Task<bool> ForceSendMailAsync(string to, string subject, string body, List<PendingFile> attachments = null)
        {
            if (await SendMailAsync(to, subject, body, attachments))
            {
                return true;
            }

            try
            {
                await Launcher.OpenAsync(new Uri($"mailto:{to}?subject={Uri.EscapeDataString(subject ?? string.Empty)}&body={Uri.EscapeDataString(body ?? string.Empty)}"));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static EmailMessage CreateMessage(string to, string subject, string body, List<PendingFile> attachments)
        {
            var message = new EmailMessage
            {
                To = new List<string> { to },
                Subject = subject,
                Body = body,
                Attachments = new List<EmailAttachment>()
            };

            if (attachments == null)
            {
                return message;
            }

            var folder = Path.Combine(Path.GetTempPath(), AttachmentsFolder);
            Directory.CreateDirectory(folder);

            foreach (var pendingFile in attachments)
            {
                var image = JsonConvert.DeserializeObject<FileImage>(pendingFile.File);
                var path = Path.Combine(folder, pendingFile.Key + image.Extension);
                File.WriteAllBytes(path, Convert.FromBase64String(image.File));
                message.Attachments.Add(new EmailAttachment(path));
            }

            return message;
        }
    }
}
