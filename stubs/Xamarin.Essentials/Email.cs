// Stand-in for Xamarin.Essentials: Email. This machine has no mail app, so a composed mail is
// saved as a MIME message (.eml, attachments in base64) in the "outbox" folder of the app's data
// folder, where a caller can read what the user would have sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Email
    {
        private const string OutboxFolder = "outbox";

        /// <summary>
        /// Folder the composed mails are saved in, one .eml file each.
        /// </summary>
        public static string Outbox => Path.Combine(StandInSettings.AppDataDirectory, OutboxFolder);

        /// <summary>
        /// A null message, or an attachment whose file does not exist, fails the returned task, as
        /// on a device.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            try
            {
                if (message == null)
                    throw new ArgumentNullException(nameof(message));

                var folder = Outbox;
                Directory.CreateDirectory(folder);
                var path = Path.Combine(folder, DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N") + ".eml");
                File.WriteAllText(path, ToMime(message), Encoding.UTF8);

                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                var failed = new TaskCompletionSource<bool>();
                failed.SetException(ex);
                return failed.Task;
            }
        }

        private static string ToMime(EmailMessage message)
        {
            var boundary = "part-" + Guid.NewGuid().ToString("N");
            var mime = new StringBuilder();
            mime.Append("To: ").Append(string.Join(", ", message.To ?? new List<string>())).Append("\r\n");
            mime.Append("Subject: =?utf-8?B?").Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(message.Subject ?? string.Empty))).Append("?=\r\n");
            mime.Append("Date: ").Append(DateTimeOffset.UtcNow.ToString("r")).Append("\r\n");
            mime.Append("MIME-Version: 1.0\r\n");
            mime.Append("Content-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n");

            mime.Append("--").Append(boundary).Append("\r\n");
            mime.Append("Content-Type: text/plain; charset=utf-8\r\n");
            mime.Append("Content-Transfer-Encoding: base64\r\n\r\n");
            mime.Append(Base64Lines(Encoding.UTF8.GetBytes(message.Body ?? string.Empty)));

            foreach (var attachment in message.Attachments ?? Enumerable.Empty<EmailAttachment>())
            {
                var content = File.ReadAllBytes(attachment.FullPath);
                mime.Append("--").Append(boundary).Append("\r\n");
                mime.Append("Content-Type: application/octet-stream; name=\"").Append(attachment.FileName).Append("\"\r\n");
                mime.Append("Content-Disposition: attachment; filename=\"").Append(attachment.FileName).Append("\"\r\n");
                mime.Append("Content-Transfer-Encoding: base64\r\n\r\n");
                mime.Append(Base64Lines(content));
            }

            mime.Append("--").Append(boundary).Append("--\r\n");
            return mime.ToString();
        }

        /// <summary>
        /// Base64 in lines of 76 characters, as MIME requires.
        /// </summary>
        private static string Base64Lines(byte[] content)
        {
            var encoded = Convert.ToBase64String(content);
            var lines = new StringBuilder();
            for (var i = 0; i < encoded.Length; i += 76)
                lines.Append(encoded, i, Math.Min(76, encoded.Length - i)).Append("\r\n");

            return lines.ToString();
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> To { get; set; } = new List<string>();

        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public class EmailAttachment
    {
        public EmailAttachment(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }

        public string FileName => Path.GetFileName(FullPath);
    }
}
