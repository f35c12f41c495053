namespace Gardaria.Employee.Forms.Controls.Material.Enums
{
    /// <summary>
    /// S is 0, so an unset size is S.
    /// </summary>
    public enum MaterialButtonSize
    {
        S, M, L,

        /// <summary>
        /// The long names the crew area's report pages give the same sizes.
        /// </summary>
        Small = S,
        Medium = M,
        Large = L
    }

    public enum MaterialButtonType
    {
        Principal, Primary, Secondary, Ghost,

        /// <summary>
        /// The Material names the crew area's report pages use: a filled button is the yellow
        /// call to action, an outlined one the secondary button.
        /// </summary>
        Contained = Principal,
        Outlined = Secondary
    }
}
