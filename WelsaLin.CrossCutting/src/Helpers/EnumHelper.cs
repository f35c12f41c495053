using System;
using System.ComponentModel;
using System.Reflection;

namespace WelsaLin.CrossCutting.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// The enum value whose Description (or EnumDescription) equals the text, else the value of
        /// that name; default(T) when neither matches.
        /// </summary>
        public static T GetValueFromDescription<T>(this string description)
            where T : struct, Enum
        {
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = field.GetCustomAttribute<DescriptionAttribute>();
                if (attribute != null && attribute.Description == description)
                    return (T)field.GetValue(null);
            }

            return Enum.TryParse(description, out T value) ? value : default(T);
        }
    }
}
