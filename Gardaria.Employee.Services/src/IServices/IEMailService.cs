/*
 * Declares two mail-sending calls with identical parameters. Each returns a bool and takes
 * optional PendingFile attachments that default to null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Services.IServices
{
    public interface IEMailService
    {
        Task<bool> SendMailAsync(string to, string subject, string body, List<PendingFile> attachments = null);
        Task<bool> ForceSendMailAsync(string to, string subject, string body, List<PendingFile> attachments = null);
    }
}
