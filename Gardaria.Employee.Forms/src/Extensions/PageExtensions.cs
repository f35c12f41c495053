using System.Linq;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Extensions
{
    public static class PageExtensions
    {
        /// <summary>
        /// Whether the page is shown modally: it, or a page holding it (a navigation page, a tabbed
        /// page), is on the modal stack.
        /// </summary>
        public static bool IsModal(this Page page)
        {
            var modalStack = page?.Navigation?.ModalStack;
            if (modalStack == null || modalStack.Count == 0)
            {
                return false;
            }

            for (Element element = page; element != null; element = element.Parent)
            {
                if (element is Page current && modalStack.Contains(current))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
