// Stand-in for MvvmCross: the assembly attribute that routes a URL to a view model or a facade.
using System;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// Routes the URLs that <see cref="UriRegex"/> matches (ignoring case) to
    /// <see cref="ViewModelOrFacade"/>: a view model, or an IMvxNavigationFacade that picks one.
    /// The groups of the match are handed to the view model's Init methods by name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class MvxNavigationAttribute : Attribute
    {
        public MvxNavigationAttribute(Type viewModelOrFacade, string uriRegex)
        {
            ViewModelOrFacade = viewModelOrFacade;
            UriRegex = uriRegex;
        }

        public Type ViewModelOrFacade { get; set; }

        public string UriRegex { get; set; }
    }
}
