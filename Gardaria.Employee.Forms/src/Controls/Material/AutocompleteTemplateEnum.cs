namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// Default is 0, so an unset value picks Default.
    /// </summary>
    public enum AutoCompleteTemplateEnum
    {
        Default,
        MocReport,
        /// <summary>
        /// Templates of the Android suggestion list: a plain text row, or an aircraft row with its
        /// alert icon.
        /// </summary>
        Material,
        MocPrincipal,

        /// <summary>
        /// The name the MOC report page gives the aircraft row: the same as MocPrincipal.
        /// </summary>
        Aircraft = MocPrincipal
    }
}
