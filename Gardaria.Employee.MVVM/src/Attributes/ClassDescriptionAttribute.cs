/*
 * Attribute that carries a settable Name string and declares no AttributeUsage restrictions.
 */
using System;

namespace Gardaria.Employee.MVVM.Attributes
{
    public class ClassDescriptionAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
