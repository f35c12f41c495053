namespace Gardaria.Employee.Api.Contracts
{
    /// <summary>
    /// Server addresses of the employee back end. BaseUrl and BaseUrlApiPath end in "/" and the
    /// endpoint names are appended to them as they are; endpoints that take a trailing value (a
    /// user name or an email) end in "/" too. The StaticContent* members are absolute URLs, some
    /// of them string.Format patterns.
    /// </summary>
    public interface IEmployeeApiConfiguration
    {
        string BaseUrl { get; }
        string BaseUrlApiPath { get; }
        string BaseIntranetUrl { get; }
        string SettingsUri { get; }
        string UserInfoEndPoint { get; }
        string StaffUserInfoEndPoint { get; }
        string CrewUserInfoEndPoint { get; }
        string UserInfoStaffEndPoint { get; }
        string GetNew { get; }
        string GetNewsWithPagination { get; }
        string GetNewsImageInBase64 { get; }
        string MessagesEndPoint { get; }
        string SubscribeEndPoint { get; }
        string UnsubscribeEndPoint { get; }
        string RefreshFCMTokenEndPoint { get; }
        string ChangeNotificationStatusEndPoint { get; }
        string GetPendingNotificationsCountEndPoint { get; }
        string MaxAmountForBankGuaranteeEndPoint { get; }
        string BankGuaranteesEndPoint { get; }
        string BankGuaranteeFormEndPoint { get; }
        string StaticContentUrl { get; }
        string StaticContentCaixaBankGuarantee { get; }
        /// <summary>
        /// Format pattern; {0} takes the two-letter language code ("ES" or "EN").
        /// </summary>
        string StaticContentCaixaBankGuaranteePrivacyPolicy { get; }
        string StaticContentCaixaBankGuaranteeFormConfiguration { get; }
        string StaticContentCaixaBankGuaranteeHtmlVariablesConfiguration { get; }
        string StaticContentUniformtityOrder { get; }
        string StaticContentUniformtityOrderHtmlVariablesConfiguration { get; }
        /// <summary>
        /// Format pattern; {0} takes the size range and {1} the gender.
        /// </summary>
        string StaticContentUniformtitySizeGuide { get; }
        string StaticContentModulesConfiguration { get; }
    }
}
