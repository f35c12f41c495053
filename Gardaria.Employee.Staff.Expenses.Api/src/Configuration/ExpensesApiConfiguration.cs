/*
 * Supplies the expenses API's addresses. The base URL is read from the app configuration when the
 * object is built, and the version is set to 1. Each endpoint member is a path that
 * ExpensesApiHandler appends to BaseUrlApiPath.
 */
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Expenses.Api.Contracts;

namespace Gardaria.Employee.Staff.Expenses.Api.Configuration
{
    public class ExpensesApiConfiguration : IExpensesApiConfiguration
    {
        public int ApiVersion { get; }
        public string BaseUrl { get; }
        /// <summary>
        /// With BaseUrl "X" and version 1, this gives
        /// "X/Gardaria.GardariaUp.WebAPI/api/v1/expenses/".
        /// </summary>
        public string BaseUrlApiPath => $"{BaseUrl}/Gardaria.GardariaUp.WebAPI/api/v{ApiVersion}/expenses/";
        /// <summary>
        /// Names carry no leading slash because BaseUrlApiPath already ends with one.
        /// </summary>
        public string GetExpensesSummary => "getExpensesSummary";
        public string GetUserInfo => "userInfo";
        public string GetOwn => "getOwn";
        public string Create => "create";
        /// <summary>
        /// The handler adds each call's query string after these paths.
        /// </summary>
        public string UploadAttachment => "attachments/upload";
        public string GetExpenseDetail => "getExpenseDetail";
        public string GetExpenseAttachments => "getExpenseAttachments";
        public string DownloadDocument => "attachments/download";
        public string GetMyTasks => "getMyTasks";
        public string ChangeStatusExpenseNote => "statusChangeRequest";
        public string Update => "update";
        /// <summary>
        /// The handler fills {0} with the expense id.
        /// </summary>
        public string DeleteDraft => "deleteDraft/{0}";

        public ExpensesApiConfiguration(IConfigurationService config)
        {
            // This number sets the v segment of every request path; for example, 2 gives
            // .../api/v2/expenses/.
            ApiVersion = 1;
            // Read once at construction, like the other staff API configurations.
            BaseUrl = config.Config.ExpensesEndPoint;
        }
    }
}
