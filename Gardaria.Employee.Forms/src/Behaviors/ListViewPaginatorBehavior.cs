/*
 * Watches ListView.ItemAppearing and runs LoadMoreCommand with a null parameter when an item
 * appears that has at most OnItemsPendingToShow items after it. _requestedAtCount remembers the
 * list length at the last request. Further appearances are ignored until the length changes, which
 * normally happens when the new page arrives. A load that adds nothing therefore never re-requests
 * at that length.
 */
using System;
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Behaviors
{
    /// <summary>
    /// Pages a list: when an item appears that has no more than <see cref="OnItemsPendingToShow"/>
    /// items after it, <see cref="LoadMoreCommand"/> runs (once per list length, and only while
    /// the behaviour is enabled).
    /// </summary>
    public class ListViewPaginatorBehavior : Behavior<ListView>
    {
        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand),
                                                                                                  typeof(ICommand),
                                                                                                  typeof(ListViewPaginatorBehavior));

        /// <summary>
        /// Defaults to true, so paging is active unless it is switched off.
        /// </summary>
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled),
                                                                                            typeof(bool),
                                                                                            typeof(ListViewPaginatorBehavior),
                                                                                            true);

        /// <summary>
        /// Defaults to 0, so only the last item triggers a request. A negative value never
        /// triggers, because the count of items after any item is at least 0.
        /// </summary>
        public static readonly BindableProperty OnItemsPendingToShowProperty = BindableProperty.Create(nameof(OnItemsPendingToShow),
                                                                                                       typeof(int),
                                                                                                       typeof(ListViewPaginatorBehavior),
                                                                                                       0);

        private ListView _listView;
        /// <summary>
        /// Starts at -1 so that the first request is always allowed, since the count is at least 1
        /// by the time it is compared.
        /// </summary>
        private int _requestedAtCount = -1;

        public ICommand LoadMoreCommand
        {
            get => (ICommand)GetValue(LoadMoreCommandProperty);
            set => SetValue(LoadMoreCommandProperty, value);
        }

        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value);
        }

        /// <summary>
        /// How many items may still be below the one appearing when the next page is asked for.
        /// </summary>
        public int OnItemsPendingToShow
        {
            get => (int)GetValue(OnItemsPendingToShowProperty);
            set => SetValue(OnItemsPendingToShowProperty, value);
        }

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            _listView = bindable;
            bindable.ItemAppearing += OnItemAppearing;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.ItemAppearing -= OnItemAppearing;
            _listView = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Does nothing when disabled, or when the source is not a non-empty IList.
            if (!IsEnabled || !(_listView?.ItemsSource is IList items) || items.Count == 0)
            {
                return;
            }

            // Uses the list's item equality. An item not found gives -1, which is ignored below.
            var index = items.IndexOf(e.Item);
            // For example, with 50 items and OnItemsPendingToShow at 5, the item at index 44 has 5
            // items after it and triggers a request, while the item at index 43 has 6 and does
            // not. Once the list grows to 70, 70 differs from the stored 50, so a request is
            // allowed again.
            if (index < 0 || items.Count - 1 - index > OnItemsPendingToShow || _requestedAtCount == items.Count)
            {
                return;
            }

            // If CanExecute is false, _requestedAtCount is left unchanged, so a later appearance
            // at the same length tries again.
            if (LoadMoreCommand != null && LoadMoreCommand.CanExecute(null))
            {
                // Recorded before Execute, so appearances raised while the command runs do not
                // request again.
                _requestedAtCount = items.Count;
                LoadMoreCommand.Execute(null);
            }
        }
    }
}
