/*
 * Reads the TraslationKeyAttribute on an enum member by reflection and returns its TraslationKey.
 */
namespace Gardaria.Employee.Staff.Entities.Extensions
{
    using System;
    using System.Reflection;
    using Gardaria.Employee.Staff.Entities.Attributes;

    public static class EnumTraslationKeyExtension
    {
        public static string GetTraslationKey(this Enum value)
        {
            // Looks up the field named by ToString. A value with no named member has no field and
            // gives null, while a member without the attribute gives an empty string.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi == null)
            {
                return null;
            }
            TraslationKeyAttribute attribute = (TraslationKeyAttribute)fi.GetCustomAttribute(
            typeof(TraslationKeyAttribute));

            if (attribute != null)
                return attribute.TraslationKey;
            else
                return string.Empty;
        }
    }
}
