namespace WelsaLin.Domain.Permissions
{
    /// <summary>
    /// Values are sequential from 0, so Procedure is the default.
    /// </summary>
    public enum KnownFunctionalityType
    {
        Procedure = 0,
        View = 1,
        ExternalApp = 2,
        DirectoryApp = 3,
        ExternalAndDirectoryApp = 4,

        /// <summary>
        /// Names used by the permission use cases for the same values.
        /// </summary>
        Procedures = Procedure,
        External = ExternalApp,
        Directory = DirectoryApp,
        Both = ExternalAndDirectoryApp
    }
}
