namespace WelsaLin.Domain.AdditionalCrew.Enums
{
    /// <summary>
    /// Schengen scope allowed.
    /// </summary>
    public enum SchengenEnum
    {
        OnlySchengen,
        OnlyNoSchengen,
        Both,

        /// <summary>
        /// Schengen is not allowed: the same value as OnlyNoSchengen.
        /// </summary>
        No = OnlyNoSchengen
    }
}
