// Stand-in for MvvmCross: base of the attributes that tell a presenter how to show a view.
using System;

namespace MvvmCross.Presenters.Attributes
{
    /// <summary>
    /// Put on a view class; the presenter fills in <see cref="ViewType"/> and
    /// <see cref="ViewModelType"/> when it reads the attribute for a request.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public abstract class MvxBasePresentationAttribute : Attribute
    {
        public Type ViewType { get; set; }

        public Type ViewModelType { get; set; }
    }
}
