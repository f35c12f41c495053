/*
 * Keyboard kinds for form fields, numbered 0 to 7 in order.
 */
namespace Gardaria.Employee.Entities.DataModel.Forms
{
    public enum FieldKeyboardType
    {
        Default,
        Text,
        Numeric,
        Plain,
        Email,
        Chat,
        Telephone,
        Url
    }
}
