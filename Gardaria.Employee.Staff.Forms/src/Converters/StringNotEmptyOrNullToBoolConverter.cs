namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// The staff styles' key for the shared converter: true when the text has any characters.
    /// </summary>
    public class StringNotEmptyOrNullToBoolConverter : Gardaria.Employee.Forms.Converters.StringNotEmptyOrNullToBoolConverter
    {
    }
}
