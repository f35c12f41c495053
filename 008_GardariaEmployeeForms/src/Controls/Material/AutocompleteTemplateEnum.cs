namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// Default is 0, so an unset value picks Default.
    /// </summary>
    public enum AutoCompleteTemplateEnum
    {
        Default,
        MocReport
    }
}
