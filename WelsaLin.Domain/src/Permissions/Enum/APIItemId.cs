namespace WelsaLin.Domain.Permissions.Enum
{
    /// <summary>
    /// Functionality codes the app looks up by name (nameof gives the code).
    /// </summary>
    public enum APIItemId
    {
        Checkin
    }
}
