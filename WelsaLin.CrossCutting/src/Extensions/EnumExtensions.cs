using System;
using System.ComponentModel;
using System.Reflection;

namespace WelsaLin.CrossCutting.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The text of the value's EnumDescription (or Description) attribute, or the value's name
        /// when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var name = value.ToString();
            var field = value.GetType().GetField(name);
            var attribute = field?.GetCustomAttribute<DescriptionAttribute>();

            return attribute?.Description ?? name;
        }
    }
}
