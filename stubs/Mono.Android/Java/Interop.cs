// Stand-in for the Android host (Mono.Android): Java.Interop's marker for methods exported to Java
// (the web view's JavaScript bridge names its methods with it).
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute()
        {
        }

        public ExportAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The name JavaScript calls the method by.
        /// </summary>
        public string Name { get; }
    }
}
