/*
 * Turns list selection into a bound asynchronous command. The constructor, and each change of
 * either command property, attach one static ItemSelected handler. That handler runs
 * ItemSelectedCommand with the picked item and then clears the selection. IsScrollable is a
 * bindable flag that defaults to true.
 */
using MvvmCross.Commands;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls
{
    public class ListViewCustom : ListView
    {
        public ListViewCustom(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
            // Attaching here means selection reaches the command even if the command properties
            // are never set.
            ItemSelected += ListView_ItemSelected;
        }

        /// <summary>
        /// Both command properties share OnItemSelectedChanged, so setting either one re-runs the
        /// subscription step.
        /// </summary>
        public static readonly BindableProperty ItemSelectedCommandProperty = BindableProperty.Create(nameof(ItemSelectedCommand), typeof(IMvxAsyncCommand), typeof(ListViewCustom), null, BindingMode.TwoWay, null, OnItemSelectedChanged);
        public static readonly BindableProperty ItemSelectedCommandParameterProperty = BindableProperty.Create(nameof(ItemSelectedCommandParameter), typeof(IMvxAsyncCommand<object>), typeof(ListViewCustom), null, BindingMode.TwoWay, null, OnItemSelectedChanged);


        /// <summary>
        /// This property has no change callback, so this class stores the flag without acting on
        /// it.
        /// </summary>
        public static readonly BindableProperty IsScrollableProperty = BindableProperty.Create(nameof(IsScrollable), typeof(bool), typeof(ListViewCustom), true, BindingMode.TwoWay);

        public IMvxAsyncCommand ItemSelectedCommand
        {
            get
            {
                return (IMvxAsyncCommand)GetValue(ItemSelectedCommandProperty);
            }
            set
            {
                SetValue(ItemSelectedCommandProperty, value);
            }
        }

        public IMvxAsyncCommand<object> ItemSelectedCommandParameter
        {
            get
            {
                return (IMvxAsyncCommand<object>)GetValue(ItemSelectedCommandParameterProperty);
            }
            set
            {
                SetValue(ItemSelectedCommandParameterProperty, value);
            }
        }

        public bool IsScrollable
        {
            get
            {
                return (bool)GetValue(IsScrollableProperty);
            }
            set
            {
                SetValue(IsScrollableProperty, value);
            }
        }

        public static void OnItemSelectedChanged(BindableObject bindable,
            object oldValue, object newValue)
        {
            var view = bindable as ListViewCustom;
            if (view != null)
            {
                // Removing before adding keeps one subscription, since the handler is static and
                // is the same delegate each time; without the removal, every property change would
                // add another subscription and the command would run once per subscription.
                view.ItemSelected -= ListView_ItemSelected;
                view.ItemSelected += ListView_ItemSelected;
            }
        }

        static void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var view = sender as ListViewCustom;
            var associatedCommand = view.ItemSelectedCommand;
            // CanExecute is asked with the item itself, so a command can refuse particular items,
            // and a refused item stays selected.
            if (e.SelectedItem != null && associatedCommand != null && associatedCommand.CanExecute(e.SelectedItem))
            {
                associatedCommand.Execute(e.SelectedItem);
                // Clearing lets the same item be picked again, but it also raises ItemSelected
                // with a null item, which is ignored above.
                view.SelectedItem = null;
            }
        }
    }
}
