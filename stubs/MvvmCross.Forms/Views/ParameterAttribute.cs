// Stand-in for MvvmCross.Forms: marks MvxListView's constructor parameter for the XAML loaders.
using System;

namespace Xamarin.Forms
{
    /// <summary>
    /// The XAML loaders (runtime and XamlC) match this attribute by its full name,
    /// "Xamarin.Forms.ParameterAttribute", to build an element through a constructor whose
    /// parameters are named XAML attributes (CachingStrategy="RecycleElement" on a ListView).
    /// Xamarin.Forms keeps its own copy internal, so a ListView subclass outside Xamarin.Forms
    /// needs this one.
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
