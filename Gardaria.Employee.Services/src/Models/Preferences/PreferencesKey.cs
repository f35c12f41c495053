/*
 * Names stored preference entries such as sign-in data, the user token with its type and expiry
 * seconds, role flags, and last update or sync times.
 */
namespace Gardaria.Employee.Services.Models.Preferences
{
    /// <summary>
    /// Members take numeric values by position, so inserting or reordering them changes those
    /// values.
    /// </summary>
    public enum PreferencesKey
    {
        Username,
        PasswordEncrypted,
        UserToken,
        UserToken_Type,
        UserToken_SecondsToExpire,
        Email,
        IsSubscribed,
        IsAuthenticated,
        AvailableStandByPositive,
        IsAcuerdosZedEnabled,
        AvailableStandBy,
        IsPiloto,
        LastUpdateNewsUtc,
        VersionUpdate,
        IsCrew,
        IsStaff,
        LastAuthUtc,
        LastSyncUtc,
        AvailableStandByGuest,
        RememberMePassword,
        NotifyLoginDataLastUpdate,
    }
}
