/*
 * Walks an element tree depth-first and returns true at the first WebView it finds. It descends
 * into the children of layouts and into the Content of pages, content views and scroll views.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Forms.Helpers
{
    public static class ComponentHelper
    {
        public static bool HasWebViewChild(Element element)
        {
            if (element is WebView)
            {
                return true;
            }

            if (element is Layout layout)
            {
                if (layout.Children.Any(HasWebViewChild))
                {
                    return true;
                }
            }

            if (element is ContentPage contentPage)
            {
                return HasWebViewChild(contentPage.Content);
            }

            if (element is ContentView contentView)
            {
                return HasWebViewChild(contentView.Content);
            }

            if (element is ScrollView scrollView)
            {
                return HasWebViewChild(scrollView.Content);
            }

            // A null element, such as an unset Content, matches none of the patterns and ends up
            // here.
            return false;
        }
    }
}
