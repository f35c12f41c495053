using System.Collections;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.DataTemplateSelectors
{
    /// <summary>
    /// Picks an item's template by its place in the list it is shown in: the first item, the last
    /// item, or one of those between (a list of one item shows it as the first). The list is the
    /// ItemsSource of the view that asks for the template; an item that cannot be placed uses the
    /// template of the ones between.
    /// </summary>
    public class PositionSelector : DataTemplateSelector
    {
        public DataTemplate FirstElementTemplate { get; set; }

        public DataTemplate OtherOnesTemplate { get; set; }

        public DataTemplate LastElementTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var items = GetItemsSource(container)?.Cast<object>().ToList();
            if (items == null || items.Count == 0)
            {
                return OtherOnesTemplate;
            }

            var position = items.IndexOf(item);
            if (position == 0)
            {
                return FirstElementTemplate;
            }

            return position == items.Count - 1 ? LastElementTemplate : OtherOnesTemplate;
        }

        /// <summary>
        /// The items of a list view, of a bindable layout, or of any view with an ItemsSource
        /// property (the pressable collections).
        /// </summary>
        private static IEnumerable GetItemsSource(BindableObject container)
        {
            switch (container)
            {
                case null:
                    return null;
                case ItemsView<Cell> listView:
                    return listView.ItemsSource;
                case ItemsView itemsView:
                    return itemsView.ItemsSource;
            }

            return BindableLayout.GetItemsSource(container)
                ?? container.GetType().GetRuntimeProperty("ItemsSource")?.GetValue(container) as IEnumerable;
        }
    }
}
