namespace Gardaria.Employee.Staff.Entities.Extensions
{
    using System;
    using System.Reflection;
    using Gardaria.Employee.Staff.Entities.Attributes;

    /// <summary>
    /// Reads the ApiValue attribute on an enum member so its API text stays out of the enum name.
    /// </summary>
    public static class EnumApiValueExtension
    {
        public static string GetApiValue(this Enum value)
        {
            // A flags combination or a value not defined in the enum has no matching field, so the
            // result is null. A defined member without the attribute gives an empty string.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi == null)
            {
                return null;
            }
            ApiValueAttribute attribute = (ApiValueAttribute)fi.GetCustomAttribute(
            typeof(ApiValueAttribute));

            if (attribute != null)
                return attribute.ApiValue;
            else
                return string.Empty;
        }

        /// <summary>
        /// For an enum kept as object, such as a picker item's Value: gives its ApiValue, or null
        /// when the value is not an enum.
        /// </summary>
        public static string GetApiValue(this object value)
        {
            return value is Enum enumValue ? enumValue.GetApiValue() : null;
        }
    }
}
