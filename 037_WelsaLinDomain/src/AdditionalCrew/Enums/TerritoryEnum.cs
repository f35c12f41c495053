namespace WelsaLin.Domain.AdditionalCrew.Enums
{
    /// <summary>
    /// Territory scope allowed.
    /// </summary>
    public enum TerritoryEnum
    {
        OnlyNational,
        OnlyInternational,
        Both
    }
}
