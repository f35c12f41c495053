namespace WelsaLin.Domain.AdditionalCrew.Enums
{
    /// <summary>
    /// Territory scope allowed.
    /// </summary>
    public enum TerritoryEnum
    {
        OnlyNational,
        OnlyInternational,
        Both,

        /// <summary>
        /// Only flights inside the territory: the same value as OnlyNational.
        /// </summary>
        InTerritory = OnlyNational
    }
}
