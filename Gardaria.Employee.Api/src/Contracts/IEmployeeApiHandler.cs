/*
 * Declares the asynchronous back-end operations that the app awaits. Each one yields a response
 * object, an array of them, a count, a string or nothing. Implementations decide how each call
 * reaches the server.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities;
using Gardaria.Employee.Api.Entities.Request;
using Gardaria.Employee.Api.Entities.Request.Notifications;
using Gardaria.Employee.Api.Entities.Response;
using WelsaLin.CrossCutting.ComponentModel;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.Api.Contracts
{
    /// <summary>
    /// Calls to the employee back end: settings, user data, news, notifications, bank guarantees
    /// and the static remote configuration files. Every call except the settings and static files
    /// takes the user's bearer token.
    /// </summary>
    public interface IEmployeeApiHandler
    {
        Task<ResponseSettingsDto> GetSettingsAsync();
        /// <summary>
        /// To get the next page of news, pass the creation date and id of the last news item
        /// already shown, together with how many items to return.
        /// </summary>
        Task<ResponseCompleteGetNews[]> GetNewsWithPaginationAsync(string userToken, string lastCreatedDatedShowed, long lastIdShowed, int pageSize);
        /// <summary>
        /// The image at the given address comes back as Base64 text rather than as bytes.
        /// </summary>
        Task<string> GetNewsImageInBase64Async(string userToken, string url);
        Task<IEnumerable<ResponseMessageDto>> GetMessagesAsync(string token, NotificationPaginatorRequest request);
        Task SubscribeAsync(string token, SubscribeRequestModel subscribeRequestModel);
        Task UnSubscribeAsync(string token, SubscribeRequestModel unsubscribeRequestModel);
        Task RefreshFCMTokenAsync(string token, RefreshFCMTokenRequestModel refreshFcmTokenRequestModel);
        Task ChangeNotificationStatusAsync(string token, NotificationStatusRequestModel notificationStatusRequestModels);
        /// <summary>
        /// This call and the two bank guarantee reads below take the user's email as well as the
        /// token.
        /// </summary>
        Task<int> GetPendingNotificationsCountAsync(string token, string email);
        Task<ResponseBankGuaranteMaxAmount> GetMaxAmountForBankGuaranteeAsync(string token, string email);
        Task<ResponseBankGuarantee[]> GetBankGuaranteesAsync(string token, string email);
        Task SaveBankGuaranteeFormAsync(string token, BankGuaranteeFormRequest bankGuaranteeForm);
        /// <summary>
        /// These four reads take no token and return configuration objects: form fields, HTML
        /// variables and the set of app modules.
        /// </summary>
        Task<ResponseRemoteConfigForm> GetCaixaBankGuaranteesFormConfigurationAsync();
        Task<ResponseRemoteConfigHtmlVariables> GetCaixaBankGuaranteesHtmlConfigurationConfigurationAsync();
        Task<ResponseRemoteConfigHtmlVariables> GetUniformityOrderHtmlVariablesConfigurationAsync();
        Task<ResponseModulesConfig> GetModulesConfigurationAsync();
        /// <summary>
        /// Unlike the other reads, the two user reads return an OperationResult that wraps the
        /// EmployeeUser. Callers check that result before they use the user.
        /// </summary>
        Task<OperationResult<EmployeeUser>> GetUserAsync(string token);
        Task<OperationResult<EmployeeUser>> GetUserStaffDataAsync(string token);
    }
}
