namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// The staff styles' key for the shared validatable-object converter: shows the object's Value
    /// and wraps an edited value back into a validatable object of the bound type.
    /// </summary>
    public class StaffValidatableObjectValueToString : Gardaria.Employee.Forms.Converters.ValidatableObjectValueToString
    {
    }
}
