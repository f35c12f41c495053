// Stand-in for MvvmCross.Forms: a ListView that runs a command for the tapped item.
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace MvvmCross.Forms.Views
{
    /// <summary>
    /// Tapping an item runs <see cref="ItemClick"/> with that item, when the command allows it.
    /// </summary>
    public class MvxListView : ListView
    {
        public static readonly BindableProperty ItemClickProperty =
            BindableProperty.Create(nameof(ItemClick), typeof(ICommand), typeof(MvxListView));

        private static readonly PropertyInfo _listViewCachingStrategy = typeof(ListView).GetProperty(nameof(ListView.CachingStrategy));

        public MvxListView()
        {
            ItemTapped += OnItemTapped;
        }

        public MvxListView([Parameter("CachingStrategy")] ListViewCachingStrategy cachingStrategy)
            : base(cachingStrategy)
        {
            ItemTapped += OnItemTapped;
        }

        /// <summary>
        /// CachingStrategy="..." in XAML: XamlC passes it to the constructor; the runtime XAML
        /// loader sets it here, which stores it where the ListView constructor would have.
        /// </summary>
        public new ListViewCachingStrategy CachingStrategy
        {
            get => base.CachingStrategy;
            set => _listViewCachingStrategy.SetValue(this, value);
        }

        public ICommand ItemClick
        {
            get => (ICommand)GetValue(ItemClickProperty);
            set => SetValue(ItemClickProperty, value);
        }

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var command = ItemClick;
            if (command != null && command.CanExecute(e.Item))
            {
                command.Execute(e.Item);
            }
        }
    }
}
