namespace Gardaria.Employee.Staff.MVVM.Models.Enums
{
    /// <summary>
    /// Names read from the remote configuration: the key of the modules configuration and the
    /// names of the staff home modules it lists. Only the names are used (through nameof), so the
    /// order carries no meaning.
    /// </summary>
    public enum RemoteConfigConstants
    {
        GeneralModulesConfig,
        Forms,
        MyGardaria,
        DoGood,
        HoopCarpool,
        HelpDesk
    }
}
