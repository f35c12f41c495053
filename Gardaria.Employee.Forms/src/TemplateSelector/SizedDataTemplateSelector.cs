/*
 * Base for template selectors that also report an item's size, given a default size to fall back
 * on.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.TemplateSelector
{
    public abstract class SizedDataTemplateSelector : DataTemplateSelector
    {
        public abstract double GetItemSize(object item, double defaultSize);
    }
}
