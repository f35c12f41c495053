using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Api.Configuration
{
    /// <summary>
    /// Employee back-end addresses, built like the other API configurations from hosts in the app
    /// configuration: the employee API under EmployeeEndPoint, the news API under NewsEndPoint and
    /// the static files (remote configuration JSON and HTML templates) under StaticContentEndPoint.
    /// Hosts are given without a trailing slash.
    /// </summary>
    public class EmployeeApiConfiguration : IEmployeeApiConfiguration
    {
        public int ApiVersion { get; }
        public string EmployeeEndPoint { get; }
        public string NewsEndPoint { get; }
        public string StaticContentEndPoint { get; }
        public string BaseIntranetUrl { get; }
        /// <summary>
        /// Absolute address of the XML settings file; the handler adds a cache-busting query.
        /// </summary>
        public string SettingsUri { get; }

        /// <summary>
        /// With EmployeeEndPoint "X" and version 1 this gives
        /// "X/Gardaria.GardariaUp.WebAPI/api/v1/employee/".
        /// </summary>
        public string BaseUrl => $"{EmployeeEndPoint}/Gardaria.GardariaUp.WebAPI/api/v{ApiVersion}/employee/";
        public string BaseUrlApiPath => $"{NewsEndPoint}/Gardaria.GardariaUp.WebAPI/api/v{ApiVersion}/news/";

        #region Employee endpoints (relative to BaseUrl)

        /// <summary>
        /// Shared by GetUserAsync and, for users with no role, GetUserInfoAsync.
        /// </summary>
        public string UserInfoEndPoint => "user-info";
        public string StaffUserInfoEndPoint => "user-info/staff";
        public string CrewUserInfoEndPoint => "user-info/crew";
        public string UserInfoStaffEndPoint => "user-info/staff-data";
        /// <summary>
        /// GET appends the user name after the slash; POST sends the paging request to the same
        /// address.
        /// </summary>
        public string MessagesEndPoint => "messages/";
        public string SubscribeEndPoint => "notifications/subscribe";
        public string UnsubscribeEndPoint => "notifications/unsubscribe";
        public string RefreshFCMTokenEndPoint => "notifications/refresh-token";
        public string ChangeNotificationStatusEndPoint => "notifications/status";
        /// <summary>
        /// The email is appended after the slash, as for the two bank guarantee reads below.
        /// </summary>
        public string GetPendingNotificationsCountEndPoint => "notifications/pending-count/";
        /// <summary>
        /// The bank guarantee paths hold the names the form's error messages are chosen by
        /// (BankGuaranteeFormViewModel looks for them in the failed call's URL).
        /// </summary>
        public string MaxAmountForBankGuaranteeEndPoint => "bankGuaranteeMaxAmount/";
        public string BankGuaranteesEndPoint => "bankGuarantees/";
        public string BankGuaranteeFormEndPoint => "bankGuaranteeForm";

        #endregion

        #region News endpoints (relative to BaseUrlApiPath, the handler adds the query)

        public string GetNew => "detail";
        public string GetNewsWithPagination => "page";
        public string GetNewsImageInBase64 => "image-base64";

        #endregion

        #region Static content (absolute)

        /// <summary>
        /// Root of the app's static files; links under it open an in-app route instead of a page.
        /// </summary>
        public string StaticContentUrl => $"{StaticContentEndPoint}/mobile/vlgpeople/";
        public string StaticContentCaixaBankGuarantee => StaticContentUrl + "Html/CaixaBankGuarantee.html";
        public string StaticContentCaixaBankGuaranteePrivacyPolicy => StaticContentUrl + "Html/CaixaBankGuaranteePrivacyPolicy_{0}.html";
        public string StaticContentCaixaBankGuaranteeFormConfiguration => StaticContentUrl + "Config/CaixaBankGuaranteeForm.json";
        public string StaticContentCaixaBankGuaranteeHtmlVariablesConfiguration => StaticContentUrl + "Config/CaixaBankGuaranteeHtmlVariables.json";
        public string StaticContentUniformtityOrder => StaticContentUrl + "Html/UniformityOrder.html";
        public string StaticContentUniformtityOrderHtmlVariablesConfiguration => StaticContentUrl + "Config/UniformityOrderHtmlVariables.json";
        public string StaticContentUniformtitySizeGuide => StaticContentUrl + "Html/UniformitySizeGuide_{0}_{1}.html";
        public string StaticContentModulesConfiguration => StaticContentUrl + "Config/ModulesConfig.json";

        #endregion

        public EmployeeApiConfiguration(IConfigurationService config)
        {
            // The version is fixed here and the hosts are read once, as in the other API
            // configurations.
            ApiVersion = 1;
            EmployeeEndPoint = config.Config.EmployeeEndPoint;
            NewsEndPoint = config.Config.NewsEndPoint;
            StaticContentEndPoint = config.Config.StaticContentEndPoint;
            BaseIntranetUrl = config.Config.StaffEndPoint;
            SettingsUri = config.Config.SettingsUri;
        }
    }
}
