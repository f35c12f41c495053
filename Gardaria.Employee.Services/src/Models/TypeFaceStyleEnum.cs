namespace Gardaria.Employee.Services.Models
{
    /// <summary>
    /// Font style choices for snack bar text; Normal is the default there.
    /// </summary>
    public enum TypeFaceStyleEnum
    {
        Bold,
        Italic,
        Normal,
        /// <summary>
        /// Leaves the layout's own typeface as it is.
        /// </summary>
        NoBoldNoItalic,
        RegularBold,
        RegularItalic,
        SemiBold
    }
}
