namespace Gardaria.Employee.Forms.Controls.Material.Enums
{
    /// <summary>
    /// S is 0, so an unset size is S.
    /// </summary>
    public enum MaterialButtonSize
    {
        S, M, L
    }

    public enum MaterialButtonType
    {
        Principal, Primary, Secondary, Ghost
    }
}
