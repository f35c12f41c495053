/*
 * Sends an error report: the stored exceptions, the user's description and the screen name, with
 * an optional database file uploaded first and linked by the identifier it returns. It works only
 * when the notify API is reachable and otherwise throws a no-connection exception. Stored
 * exceptions are removed only after the report has been sent.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Resources;
using Mvx = MvvmCross.Mvx;

namespace Gardaria.Employee.Notify.BL.Management
{
    /// <summary>
    /// Management class for sending errors information.
    /// </summary>
    public class ManagementNotifyError : ManagementNotifyBase, IManagementNotifyError
    {
        /// <summary>
        /// Source of the stored exceptions, and the store that is cleared after a successful send.
        /// </summary>
        private readonly IManagementError _errorManagement;

        public ManagementNotifyError()
        {
            _errorManagement = Mvx.IoCProvider.Resolve<IManagementError>();
        }

        public async Task SendErrorsAsync(string screen, string userDesc, string dbPath)
        {
            if (await ConnectionService.IsApiNotifyVisible())
            {
                // ConfigureAwait(false) means the rest of this method may run off the calling
                // context.
                var user = await GetUserAsync().ConfigureAwait(false);
                string guid = null;

                if (dbPath != null)
                {
                   // Uploads the database first so that the returned identifier can be attached to
                   // the report as DataFile.
                   guid = await _apiCaller.ExecuteAsync(token => GetStreamBdAsync(dbPath, token, user.CrewData.CrewId));
                }
                
                var exceptions = await _errorManagement.GetAllExceptions().ConfigureAwait(false);
                var errorReport = new ErrorReportRequest
                {
                    CrewId = user.CrewData.CrewId,
                    Description = userDesc,
                    Application = screen,
                    AppData = JsonConvert.SerializeObject(string.Join(";", exceptions))
                };

                if (dbPath != null)
                {
                    errorReport.DataFile = guid;
                }

                await _apiCaller.ExecuteAsync(async token =>
                {
                    await _apiNotify.SendErrorReportAsync(errorReport, token);
                });
                // Reached only when the send did not throw, so a failed send keeps the exceptions
                // for another attempt.
                await _errorManagement.RemoveAll();
            }
            else
            {
                throw new Exception(AppResources.ErrorReport_Msg_Error_NoConnection);
            }
        }

        private async Task<string> GetStreamBdAsync(string dbPath, string token, int crewId)
        {
            string guid;
            using (MemoryStream file = new MemoryStream())
            {
                // The crew id is inserted before the extension, for example "app.db" with crew 42
                // gives "app42.db". Only the first two dot-separated segments are used, and the
                // name must contain a dot for the second segment to exist.
                string[] dbName = Path.GetFileName(dbPath).Split('.');
                // FileMode.Open requires the file to exist already; the whole file is copied into
                // memory before uploading.
                using (FileStream fileStream = new FileStream(dbPath, FileMode.Open))
                {
                    fileStream.CopyTo(file);
                    guid = await _apiNotify
                            .SendDbAsync(dbName[0] + crewId.ToString() +"."+ dbName[1], file, token)
                            .ConfigureAwait(false);
                }
            }
            return guid;
        }
    }
}
