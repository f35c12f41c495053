/*
 * Hooks ListView.ItemAppearing and runs LoadMoreCommand, passing the appearing item, when that
 * item equals the last element of ItemsSource. The behaviour copies the list's binding context and
 * follows its changes, so the command binding resolves against the view model. CanExecute is the
 * only guard against repeats: each time the last item appears again, the command is asked again.
 */
using System;
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Behaviors
{
    /// <summary>
    /// Asks a list for its next page: when the last item of the list appears,
    /// <see cref="LoadMoreCommand"/> runs (if it can) with that item. The behaviour takes the
    /// list's binding context.
    /// </summary>
    public class InfiniteScrollBehavior : Behavior<ListView>
    {
        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand),
                                                                                                  typeof(ICommand),
                                                                                                  typeof(InfiniteScrollBehavior));

        public ICommand LoadMoreCommand
        {
            get => (ICommand)GetValue(LoadMoreCommandProperty);
            set => SetValue(LoadMoreCommandProperty, value);
        }

        public ListView AssociatedObject { get; private set; }

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnListBindingContextChanged;
            bindable.ItemAppearing += OnItemAppearing;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            // Both handlers are removed before the list reference is cleared.
            bindable.BindingContextChanged -= OnListBindingContextChanged;
            bindable.ItemAppearing -= OnItemAppearing;
            AssociatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnListBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = AssociatedObject?.BindingContext;
        }

        private void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Only IList sources are handled. A null, empty or non-list source does nothing.
            if (!(AssociatedObject?.ItemsSource is IList items) || items.Count == 0)
            {
                return;
            }

            // Equals(object, object) tolerates null and uses the item's own equality. For example,
            // with 20 items, the command runs when the item at index 19 appears.
            if (Equals(e.Item, items[items.Count - 1]) && LoadMoreCommand != null && LoadMoreCommand.CanExecute(e.Item))
            {
                LoadMoreCommand.Execute(e.Item);
            }
        }
    }
}
