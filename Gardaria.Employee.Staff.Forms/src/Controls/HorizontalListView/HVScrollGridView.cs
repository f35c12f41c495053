using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls.HorizontalListView
{
    /// <summary>
    /// Scrollable row (or column) of templated items: one view per ItemsSource item, created from
    /// ItemTemplate (a template selector picks the template per item). The items are laid out
    /// along <see cref="ListOrientation"/>, which is also the scroll direction. An observable
    /// source rebuilds the views on every change.
    /// </summary>
    public class HVScrollGridView : ScrollView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            propertyName: nameof(ItemsSource),
            returnType: typeof(IEnumerable),
            declaringType: typeof(HVScrollGridView),
            defaultValue: null,
            propertyChanged: (bindable, oldValue, newValue) => ((HVScrollGridView)bindable).OnItemsSourceChanged((IEnumerable)oldValue, (IEnumerable)newValue));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            propertyName: nameof(ItemTemplate),
            returnType: typeof(DataTemplate),
            declaringType: typeof(HVScrollGridView),
            defaultValue: null,
            propertyChanged: (bindable, oldValue, newValue) => ((HVScrollGridView)bindable).Render());

        public static readonly BindableProperty ListOrientationProperty = BindableProperty.Create(
            propertyName: nameof(ListOrientation),
            returnType: typeof(StackOrientation),
            declaringType: typeof(HVScrollGridView),
            defaultValue: StackOrientation.Horizontal,
            propertyChanged: (bindable, oldValue, newValue) => ((HVScrollGridView)bindable).Render());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public StackOrientation ListOrientation
        {
            get => (StackOrientation)GetValue(ListOrientationProperty);
            set => SetValue(ListOrientationProperty, value);
        }

        /// <summary>
        /// Rebuilds the item views: with no template or no items the content is cleared.
        /// </summary>
        public void Render()
        {
            Orientation = ListOrientation == StackOrientation.Horizontal ? ScrollOrientation.Horizontal : ScrollOrientation.Vertical;

            if (ItemTemplate == null || ItemsSource == null)
            {
                Content = null;
                return;
            }

            var stackLayout = new StackLayout { Orientation = ListOrientation };
            foreach (var item in ItemsSource)
            {
                // A selector answers with the template for this item; a plain template is used as is.
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template?.CreateContent();
                // Templates written for lists produce cells: their view is what is shown.
                var view = content is ViewCell cell ? cell.View : content as View;
                if (view == null)
                {
                    continue;
                }

                view.BindingContext = item;
                stackLayout.Children.Add(view);
            }

            Content = stackLayout;
        }

        private void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= OnCollectionChanged;
            }
            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += OnCollectionChanged;
            }

            Render();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Render();
        }
    }
}
