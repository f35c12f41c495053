using System;

namespace Xamarin.Forms
{
    /// <summary>
    /// Marks a constructor parameter the XAML loaders fill from the attribute of that name
    /// (CachingStrategy="RecycleElement" on a ListView subclass). The loaders (runtime and XamlC)
    /// match it by its full name, "Xamarin.Forms.ParameterAttribute"; Xamarin.Forms keeps its own
    /// copy internal, so the list views of this assembly need this one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ParameterAttribute : Attribute
    {
        public ParameterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
