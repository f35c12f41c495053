using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common.NativeList
{
    /// <summary>
    /// A list the platform may draw with its own views (flights of a day, crew schedules):
    /// <see cref="ItemSource"/> are the rows, <see cref="HeaderItem"/> the row shown first, and
    /// pulling the list down runs <see cref="RefreshCommand"/>. The refresh indicator is put away
    /// at once: the pages show their own busy overlay while the command works.
    /// </summary>
    public class NativeList : Xamarin.Forms.ListView
    {
        public static readonly BindableProperty ItemSourceProperty = BindableProperty.Create(nameof(ItemSource),
                                                                                             typeof(IEnumerable),
                                                                                             typeof(NativeList),
                                                                                             null,
                                                                                             BindingMode.TwoWay,
                                                                                             propertyChanged: (bindable, oldValue, newValue) => ((NativeList)bindable).ItemsSource = (IEnumerable)newValue);

        public static readonly BindableProperty HeaderItemProperty = BindableProperty.Create(nameof(HeaderItem),
                                                                                             typeof(object),
                                                                                             typeof(NativeList),
                                                                                             null,
                                                                                             propertyChanged: (bindable, oldValue, newValue) => ((NativeList)bindable).Header = newValue);

        public NativeList() : base(ListViewCachingStrategy.RecycleElement)
        {
            IsPullToRefreshEnabled = true;
            HasUnevenRows = true;
            Refreshing += (sender, e) => IsRefreshing = false;
        }

        /// <summary>
        /// The rows of the list.
        /// </summary>
        public IEnumerable ItemSource
        {
            get => (IEnumerable)GetValue(ItemSourceProperty);
            set => SetValue(ItemSourceProperty, value);
        }

        /// <summary>
        /// The item shown above the rows (e.g. the user's own schedule).
        /// </summary>
        public object HeaderItem
        {
            get => GetValue(HeaderItemProperty);
            set => SetValue(HeaderItemProperty, value);
        }
    }
}
