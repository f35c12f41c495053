using System;
using System.ComponentModel;

namespace WelsaLin.CrossCutting.Attributes
{
    /// <summary>
    /// Text of an enum value (a label or a stored key), read back by GetDescription. It is a
    /// <see cref="DescriptionAttribute"/>, so enums marked with either attribute read the same way.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumDescriptionAttribute : DescriptionAttribute
    {
        public EnumDescriptionAttribute(string description)
            : base(description)
        {
        }
    }
}
