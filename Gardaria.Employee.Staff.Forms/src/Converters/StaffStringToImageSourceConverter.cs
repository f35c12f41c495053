namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// The staff pages' file-name-to-image converter (the key the staff styles and the staff image
    /// converters name): the shared staff converter, which resolves a file name ("menu-back.svg") to
    /// the image embedded with the staff resources.
    /// </summary>
    public class StaffStringToImageSourceConverter : Gardaria.Employee.Forms.Converters.StaffStringToImageSourceConverter
    {
    }
}
