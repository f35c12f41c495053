/*
 * Calls the employee backend over HTTP and turns its replies into typed DTOs. Most methods build a
 * Bearer Authorization header from the caller's token, send a GET or POST through HttpClientHelper
 * to the configured BaseUrl or BaseUrlApiPath plus an endpoint from IEmployeeApiConfiguration,
 * read the body as a string and deserialize it with Json.NET. Settings arrive as XML instead. The
 * static configuration documents are fetched by full URL with a shared HttpClient and no header.
 * Only the two OperationResult methods catch exceptions; every other method lets request, read and
 * parse failures reach its caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.Api.Entities;
using Gardaria.Employee.Api.Entities.Request;
using Gardaria.Employee.Api.Entities.Request.Notifications;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Api.Helpers;
using WelsaLin.CrossCutting.ComponentModel;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Api
{
    public class EmployeeApiHandler : IEmployeeApiHandler
    {
        /// <summary>
        /// Sent as the content type of every JSON POST body, and passed as the last argument of the
        /// GET helper in the two OperationResult methods.
        /// </summary>
        private const string MediaType = "application/json";
        private readonly IEmployeeApiConfiguration _config;
        /// <summary>
        /// Created once per handler and reused by the four static-content getters; GetSettingsAsync
        /// does not use it and opens its own client instead.
        /// </summary>
        private readonly  HttpClient _client;
        /// <summary>
        /// The configuration is stored without a null check, so a null argument only fails later,
        /// as a NullReferenceException on the first member access in any call.
        /// </summary>
        public EmployeeApiHandler(IEmployeeApiConfiguration configuration)
        {
            _config = configuration;
            _client = new HttpClient();
        }
 
        public async Task<ResponseSettingsDto> GetSettingsAsync()
        {
            string responseString;
            using (var client = new HttpClient())
            {
                // The tick count of the current time is appended as a query value so that each
                // request has a different URL, which keeps URL-keyed caches from serving an old
                // settings document.
                responseString = await client.GetStringAsync(string.Format("{0}?{1}", _config.SettingsUri, DateTime.Now.Ticks)).ConfigureAwait(false);
            }
            // Unlike the other calls the settings are parsed as XML; the cast assumes
            // DeSerializeXmlObject returns an instance of the requested type.
            return (ResponseSettingsDto)responseString.DeSerializeXmlObject(typeof(ResponseSettingsDto));
        }

        public async Task<ResponseUserDataDto> GetUserInfoAsync(string token, UserRoleEnum userRole)
        {
            string endpoint;
            // Staff and Crew each have their own endpoint. Unassigned, and any other value
            // including an undefined enum number, fall back to the general UserInfoEndPoint.
            switch (userRole)
            {
                case UserRoleEnum.Staff:
                    endpoint = _config.StaffUserInfoEndPoint;
                    break;
                case UserRoleEnum.Crew:
                    endpoint = _config.CrewUserInfoEndPoint;
                    break;
                case UserRoleEnum.Unassigned:
                    endpoint = _config.UserInfoEndPoint;
                    break;
                default:
                    endpoint = _config.UserInfoEndPoint;
                    break;
            }
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            // The status code is never checked here, so whatever body comes back, success or not,
            // is handed to Json.NET.
            var resultJSon = await (await HttpClientHelper.HttpGetRequestAsync(headers, _config.BaseUrl, endpoint, " ").ConfigureAwait(false)).Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseUserDataDto>(resultJSon);
        }


        public async Task<ResponseCompleteGetNews> GetNewAsync(string userToken, long id)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
            // The id becomes a plain query string, for example id 42 gives "?id=42".
            var query = $"?id={id}";
            var resultJSon = await (await HttpClientHelper.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetNew, query, "").ConfigureAwait(false)).Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseCompleteGetNews>(resultJSon, new JsonSerializerSettings());
        }

        public async Task<ResponseCompleteGetNews[]> GetNewsWithPaginationAsync(string userToken, string lastCreatedDatedShowed, long lastIdShowed, int pageSize)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
            // Paging is driven by the created date and id of the last item already shown plus a
            // page size. The caller carries these forward from the last element of the previous
            // page.
            var query = $"?lastCreatedDatedShowed={lastCreatedDatedShowed}&lastIDShowed={lastIdShowed}&pageSize={pageSize}";
            var result = await (await HttpClientHelper.HttpGetRequestAsync(headers,
                _config.BaseUrlApiPath, _config.GetNewsWithPagination, query, "").ConfigureAwait(false)).Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseCompleteGetNews[]>(result, new JsonSerializerSettings());
        }

        public async Task<string> GetNewsImageInBase64Async(string userToken, string url)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
            // The image URL is escaped before it is placed into the query, so any '&' or '?' inside
            // it stays part of the value.
            var query = $"?imageUrl={Uri.EscapeDataString(url)}";
            var result = await (await HttpClientHelper.HttpGetRequestAsync(headers,
                _config.BaseUrlApiPath, _config.GetNewsImageInBase64, query, "").ConfigureAwait(false)).Content.ReadAsStringAsync();
            // The body is a JSON string literal, so it is deserialized to string to remove the
            // surrounding quotes and unescape it rather than being returned raw.
            return JsonConvert.DeserializeObject<string>(result, new JsonSerializerSettings());
        }

        public async Task<IEnumerable<ResponseMessageDto>> GetMessagesAsync(string token, string userName)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            // The user name goes in the fourth helper argument, the same slot the notification and
            // guarantee GETs use for the email.
            var resultJSon = await (await HttpClientHelper.HttpGetRequestAsync(headers, _config.BaseUrl, _config.MessagesEndPoint, userName).ConfigureAwait(false)).Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<IEnumerable<ResponseMessageDto>>(resultJSon);
        }

        /// <summary>
        /// This overload reaches the same MessagesEndPoint as the GET overload but with POST,
        /// sending the paginator as a JSON body.
        /// </summary>
        public async Task<IEnumerable<ResponseMessageDto>> GetMessagesAsync(string token, NotificationPaginatorRequest request)
        {
            // Despite its name, this holds the JSON request body, not a URL query.
            var query = JsonConvert.SerializeObject(request);
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var result = await (await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrl, _config.MessagesEndPoint, query, MediaType).ConfigureAwait(false)).Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<IEnumerable<ResponseMessageDto>>(result);
        }

        public async Task SubscribeAsync(string token, SubscribeRequestModel subscribeRequestModel)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var jsonSerializedRequest = JsonConvert.SerializeObject(subscribeRequestModel);
            // The response is awaited but never read, so the caller only learns of failures that
            // the helper raises as exceptions.
            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrl, _config.SubscribeEndPoint, jsonSerializedRequest, MediaType);
        }

        public async Task UnSubscribeAsync(string token, SubscribeRequestModel unsubscribeRequestModel)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var jsonSerializedRequest = JsonConvert.SerializeObject(unsubscribeRequestModel);
            // Unsubscribing uses the same request model type as subscribing; only the endpoint
            // differs.
            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrl, _config.UnsubscribeEndPoint, jsonSerializedRequest, MediaType);
        }

        public async Task RefreshFCMTokenAsync(string token, RefreshFCMTokenRequestModel refreshFcmTokenRequestModel)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var jsonSerializedRequest = JsonConvert.SerializeObject(refreshFcmTokenRequestModel);
            // Like the other notification POSTs, this sends the serialized model and ignores
            // whatever the server returns.
            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrl, _config.RefreshFCMTokenEndPoint, jsonSerializedRequest, MediaType);
        }

        public async Task ChangeNotificationStatusAsync(string token, NotificationStatusRequestModel notificationStatusRequestModels)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var jsonSerializedRequest = JsonConvert.SerializeObject(notificationStatusRequestModels);
            // The single status model is posted as one JSON object, and any reply body is
            // discarded.
            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrl, _config.ChangeNotificationStatusEndPoint, jsonSerializedRequest, MediaType);
        }

        public async Task<int> GetPendingNotificationsCountAsync(string token, string email)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var resultJSon = await (await HttpClientHelper.HttpGetRequestAsync(headers, _config.BaseUrl, _config.GetPendingNotificationsCountEndPoint, email)).Content.ReadAsStringAsync();
            // The body must be a bare JSON number, for example "3" becomes 3. A non-numeric body
            // makes DeserializeObject throw.
            return JsonConvert.DeserializeObject<int>(resultJSon);
        }

        public async Task<ResponseBankGuaranteMaxAmount> GetMaxAmountForBankGuaranteeAsync(string token, string email)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var resultJSon = await (await HttpClientHelper.HttpGetRequestAsync(headers, _config.BaseUrl, _config.MaxAmountForBankGuaranteeEndPoint, email)).Content.ReadAsStringAsync();
            // The email is passed the same way as in the count call, and the reply is parsed into
            // the max-amount DTO.
            return JsonConvert.DeserializeObject<ResponseBankGuaranteMaxAmount>(resultJSon);
        }

        public async Task<ResponseBankGuarantee[]> GetBankGuaranteesAsync(string token, string email)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var resultJSon = await (await HttpClientHelper.HttpGetRequestAsync(headers, _config.BaseUrl, _config.BankGuaranteesEndPoint, email)).Content.ReadAsStringAsync();
            // The reply is expected to be a JSON array. An array of two objects gives a
            // ResponseBankGuarantee[] of length two.
            return JsonConvert.DeserializeObject<ResponseBankGuarantee[]>(resultJSon);
        }

        public async Task SaveBankGuaranteeFormAsync(string token, BankGuaranteeFormRequest bankGuaranteeForm)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var jsonSerializedRequest = JsonConvert.SerializeObject(bankGuaranteeForm);
            // The form is posted as JSON and nothing from the reply is returned.
            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrl, _config.BankGuaranteeFormEndPoint, jsonSerializedRequest,
                MediaType);
        }

        public async Task<ResponseRemoteConfigForm> GetCaixaBankGuaranteesFormConfigurationAsync()
        {
            // The static-content URL is used on its own, not joined to BaseUrl, and no
            // Authorization header is sent.
            var result = await _client.GetStringAsync(_config.StaticContentCaixaBankGuaranteeFormConfiguration).ConfigureAwait(false);
            return JsonConvert.DeserializeObject<ResponseRemoteConfigForm>(result);
        }

        public async Task<ResponseRemoteConfigHtmlVariables> GetCaixaBankGuaranteesHtmlConfigurationConfigurationAsync()
        {
            // Same pattern as the form configuration, but the document is read into the
            // HTML-variables DTO.
            var result = await _client.GetStringAsync(_config.StaticContentCaixaBankGuaranteeHtmlVariablesConfiguration).ConfigureAwait(false);
            return JsonConvert.DeserializeObject<ResponseRemoteConfigHtmlVariables>(result);
        }

        public async Task<ResponseRemoteConfigHtmlVariables> GetUniformityOrderHtmlVariablesConfigurationAsync()
        {
            // Reuses the HTML-variables DTO from the bank guarantee call, so both documents must
            // share that shape.
            var result = await _client.GetStringAsync(_config.StaticContentUniformtityOrderHtmlVariablesConfiguration).ConfigureAwait(false);
            return JsonConvert.DeserializeObject<ResponseRemoteConfigHtmlVariables>(result);
        }

        public async Task<ResponseModulesConfig> GetModulesConfigurationAsync()
        {
            // The modules document is fetched from its own configured URL with the shared client.
            var result = await _client.GetStringAsync(_config.StaticContentModulesConfiguration).ConfigureAwait(false);
            return JsonConvert.DeserializeObject<ResponseModulesConfig>(result);
        }

        public async Task<OperationResult<EmployeeUser>> GetUserAsync(string token)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                // The server is expected to return the OperationResult envelope itself. Any
                // exception from the request, the body read or the parsing is wrapped by
                // OperationResult.Error, so callers check the result instead of catching. This
                // uses UserInfoEndPoint, the same endpoint GetUserInfoAsync falls back to.
                var employeeUser = JsonConvert.DeserializeObject<OperationResult<EmployeeUser>>(await (await HttpClientHelper.HttpGetRequestAsync(headers,
                           _config.BaseUrl, _config.UserInfoEndPoint, null, null, MediaType)).Content.ReadAsStringAsync());
                return employeeUser;
            }
            catch (Exception exception)
            {
                return OperationResult<EmployeeUser>.Error(exception);
            }
        }

        public async Task<OperationResult<EmployeeUser>> GetUserStaffDataAsync(string token)
        {
            var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                // Works like GetUserAsync but targets UserInfoStaffEndPoint. That is a separate
                // configuration member from the StaffUserInfoEndPoint used by GetUserInfoAsync.
                var employeeUser = JsonConvert.DeserializeObject<OperationResult<EmployeeUser>>(await (await HttpClientHelper.HttpGetRequestAsync(headers,
                       _config.BaseUrl, _config.UserInfoStaffEndPoint, null, null, MediaType)).Content.ReadAsStringAsync());
                return employeeUser;
            }
            catch (Exception exception)
            {
                return OperationResult<EmployeeUser>.Error(exception);
            }
        }

    }
}
