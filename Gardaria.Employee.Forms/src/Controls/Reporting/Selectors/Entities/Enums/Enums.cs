namespace Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums
{
    // Selection type of your list
    public enum TypeOfSelection
    {
        /// <summary>
        /// Single is 0, so it is the value when unset.
        /// </summary>
        Single,
        Multi
    }

    // DisplayMode type of your list
    public enum TypeOfList
    {
        Folded,
        Unfolded,
        Checkbox
    }
}
