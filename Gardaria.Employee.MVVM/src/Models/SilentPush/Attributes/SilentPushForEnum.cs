using System;
using Gardaria.Employee.MVVM.Models.SilentPush.Enum;

namespace Gardaria.Employee.MVVM.Models.SilentPush.Attributes
{
    /// <summary>
    /// Names the silent push type a SilentPushBase payload class is built from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class SilentPushForEnum : Attribute
    {
        public SilentPushType RelatedType { get; }

        public SilentPushForEnum(SilentPushType relatedType)
        {
            RelatedType = relatedType;
        }
    }
}
