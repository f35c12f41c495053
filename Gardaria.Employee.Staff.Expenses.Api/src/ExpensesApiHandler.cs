using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Gardaria.Employee.Api.Helpers;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Expenses.Api.Contracts;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Request;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Expenses.Api
{
    /// <summary>
    /// Every call builds its own bearer Authorization header from the token passed in and sends to
    /// BaseUrlApiPath plus one endpoint name from the configuration. No token is kept on the
    /// instance, so one handler can serve many users.
    /// </summary>
    public class ExpensesApiHandler : IExpensesApiHandler
    {
        private readonly IExpensesApiConfiguration _config;

        public ExpensesApiHandler(IExpensesApiConfiguration config)
        {
            _config = config;
        }

        public async Task<ExpensesSummaryDto> GetExpensesSummary(string userToken)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };

            var res = await HttpClientHelper
                .HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetExpensesSummary)
                .ConfigureAwait(false);
            var response = await res.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ExpensesSummaryDto>(response);
        }

        public async Task<UserInfoDto> GetUserInfo(string userToken)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };

            var res = await HttpClientHelper
                .HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetUserInfo)
                .ConfigureAwait(false);
            var response = await res.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<UserInfoDto>(response);
        }

        /// <summary>
        /// The filter and paging are sent as a JSON POST body; one page of notes comes back as a
        /// plain array, and a page shorter than PageSize is the last one.
        /// </summary>
        public async Task<IEnumerable<ExpenseDto>> GetOwn(GetOwnRequest request, string userToken)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
            var json = JsonConvert.SerializeObject(request);

            var res = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.GetOwn, json, "application/json").ConfigureAwait(false);
            var response = await res.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ExpenseDto[]>(response);
        }

        /// <summary>
        /// SaveExpenseDto leaves its attachments out of the JSON, so they follow the note one by
        /// one as multipart uploads, filed under the id of the note the server saved.
        /// </summary>
        public async Task Create(SaveExpenseDto request, string userToken)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
            var json = JsonConvert.SerializeObject(request);

            var res = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.Create, json, "application/json").ConfigureAwait(false);

            // Attachments without content are already on the server and are not sent again.
            var attachments = request.Attachments?.Where(a => a.FileStream != null).ToList();
            if (attachments == null || !attachments.Any())
            {
                return;
            }

            // The reply is the saved note; a new note only gets its id there.
            var saved = JsonConvert.DeserializeObject<ExpenseDto>(await res.Content.ReadAsStringAsync());
            var expenseId = saved?.Id ?? request.Id;

            foreach (var attachment in attachments)
            {
                // The attachment id travels with the file, so the server can tell a repeat of the
                // same attachment from a new one.
                var query = $"?expenseId={expenseId}&attachmentId={attachment.Id}";
                await HttpClientHelper.DoHttpRequestPostFormWithAttachmentsAsync(headers, _config.BaseUrlApiPath, _config.UploadAttachment,
                    attachment.FileStream, attachment.Name, HttpMethod.Post, query, "multipart/form-data").ConfigureAwait(false);
            }
        }

        public async Task<ExpenseDto> GetExpenseDetail(string expenseId, string userToken)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
            // expenseId goes into the query string as is; callers pass a Guid in its string form.
            var endPoint = $"?expenseId={expenseId}";

            var res = await HttpClientHelper
                .HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetExpenseDetail, endPoint)
                .ConfigureAwait(false);
            var response = await res.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ExpenseDto>(response);
        }

        public async Task<IEnumerable<ExpenseAttachmentDto>> GetExpenseAttachments(string expenseId, string userToken)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
            var endPoint = $"?expenseId={expenseId}";

            var res = await HttpClientHelper
                .HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetExpenseAttachments, endPoint)
                .ConfigureAwait(false);
            var response = await res.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ExpenseAttachmentDto[]>(response);
        }

        /// <summary>
        /// The reply body is the file itself and is returned byte for byte, not parsed as JSON.
        /// </summary>
        public async Task<byte[]> DownloadDocument(string userToken, Guid id, string fileName)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
            // File names may hold spaces, '&' or '#', so the name is escaped for the query.
            var endPoint = $"?id={id}&fileName={Uri.EscapeDataString(fileName)}";

            var res = await HttpClientHelper
                .HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.DownloadDocument, endPoint)
                .ConfigureAwait(false);
            return await res.Content.ReadAsByteArrayAsync();
        }

        /// <summary>
        /// Notes waiting for this user's review; the filter is sent as a JSON POST body and one page
        /// comes back as a plain array.
        /// </summary>
        public async Task<IEnumerable<ExpenseDto>> GetMyTasks(ExpensesFilterRequest request, string userToken)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
            var json = JsonConvert.SerializeObject(request);

            var res = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.GetMyTasks, json, "application/json").ConfigureAwait(false);
            var response = await res.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ExpenseDto[]>(response);
        }

        public async Task ChangeStatusExpenseNote(ExpenseApproveRejectRequest request, string userToken)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
            var json = JsonConvert.SerializeObject(request);

            // The response body is not read; the caller gets nothing back from this call.
            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.ChangeStatusExpenseNote, json, "application/json").ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the whole note, attachments included in the JSON, and returns the reply text
        /// unparsed.
        /// </summary>
        public async Task<string> Update(ExpenseDto request, string userToken)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
            var json = JsonConvert.SerializeObject(request);

            var res = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.Update, json, "application/json").ConfigureAwait(false);
            return await res.Content.ReadAsStringAsync();
        }

        public async Task<string> DeleteDraft(string expenseId, string userToken)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };

            // DeleteDraft holds a "{0}" slot for the id, e.g. "deleteDraft/{id}"; the body is empty
            // because the id travels in the path.
            var url = string.Format(_config.DeleteDraft, expenseId);

            var res = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, url, string.Empty, string.Empty).ConfigureAwait(false);
            return await res.Content.ReadAsStringAsync();
        }
    }
}
