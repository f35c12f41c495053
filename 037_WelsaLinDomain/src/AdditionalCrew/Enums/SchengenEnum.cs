namespace WelsaLin.Domain.AdditionalCrew.Enums
{
    /// <summary>
    /// Schengen scope allowed.
    /// </summary>
    public enum SchengenEnum
    {
        OnlySchengen,
        OnlyNoSchengen,
        Both
    }
}
