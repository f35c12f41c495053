/*
 * A ScrollView that builds its content from ItemsSource and ItemTemplate: Render makes a
 * StackLayout holding one templated view per item, each bound to its item and given a tap gesture.
 * Setting ItemsSource or ItemTemplate re-renders, and when the source implements
 * INotifyCollectionChanged every collection change re-renders too. A tap runs SelectedCommand if
 * one was set, otherwise a command that raises ItemSelected with the item and its index. Changes
 * to CenteredItem and to the binding context scroll the matching view to the center, but only once
 * there are more than five items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls.HorizontalListView
{
    public class HorizontalScrollView : ScrollView, IDisposable
    {
        /// <summary>
        /// On change, the handler moves the CollectionChanged subscription from the old source to
        /// the new one and renders again.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            propertyName: "ItemsSource",
            returnType: typeof(IEnumerable<object>),
            declaringType: typeof(HorizontalScrollView),
            defaultValue: default(IEnumerable<object>),
            propertyChanged: HandleBindingPropertyChangedDelegate);

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            propertyName: "ItemTemplate",
            returnType: typeof(DataTemplate),
            declaringType: typeof(HorizontalScrollView),
            defaultValue: default(DataTemplate),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((HorizontalScrollView)bindable).Render());

        /// <summary>
        /// Each change goes through ChangeCenteredItem, which scrolls the matching item view to the
        /// center.
        /// </summary>
        public static readonly BindableProperty CenteredItemProperty = BindableProperty.Create(
            propertyName: "CenteredItem",
            returnType: typeof(object),
            declaringType: typeof(object),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValue: 0,
            propertyChanged: (bindable, oldValue, newValue) => ((HorizontalScrollView)bindable).ChangeCenteredItem(newValue));

        // Items drawn before the binding gave the command (their source already loaded) take it
        // when it comes; they took no taps.
        public static readonly BindableProperty SelectedCommandProperty = BindableProperty.Create(propertyName: nameof(SelectedCommand), returnType: typeof(ICommand), declaringType: typeof(HorizontalScrollView), defaultValue: null, defaultBindingMode: BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((HorizontalScrollView)bindable).TakeSelectedCommand((ICommand)newValue));

        /// <summary>
        /// No change handler: Render reads this value only while building, so a new value reaches
        /// the taps only on the next Render.
        /// </summary>
        public static readonly BindableProperty SelectedCommandParameterProperty = BindableProperty.Create(propertyName: nameof(SelectedCommandParameter), returnType: typeof(object), declaringType: typeof(HorizontalScrollView), defaultValue: null, defaultBindingMode: BindingMode.OneWay);

        public IEnumerable<object> ItemsSource
        {
            get => (IEnumerable<object>) GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate) GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public object CenteredItem
        {
            get => GetValue(CenteredItemProperty);
            set => SetValue(CenteredItemProperty, value);
        }

        /// <summary>
        /// Raised only by the fallback tap command, which Render creates when SelectedCommand was
        /// null at render time.
        /// </summary>
        public event EventHandler<ItemTappedEventArgs> ItemSelected;

        /// <summary>
        /// Gets or sets the command for when an item is selected.
        /// </summary>
        /// <value>The selected command.</value>
        public ICommand SelectedCommand
        {
            get => (ICommand) GetValue(SelectedCommandProperty);
            set => SetValue(SelectedCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the command parameter for when an item is selected.
        /// </summary>
        /// <value>The selected command parameter.</value>
        public object SelectedCommandParameter
        {
            get => GetValue(SelectedCommandParameterProperty);
            set => SetValue(SelectedCommandParameterProperty, value);
        }

        public HorizontalScrollView()
        {
            // A new binding context re-centers on CenteredItem; Dispose removes this handler.
            BindingContextChanged += ViewModel_PropertyChanged;
        }

        public void Render()
        {
            // With either input missing the old views are dropped and nothing is shown.
            if (ItemTemplate == null || ItemsSource == null)
            {
                Content = null;
                return;
            }

            // The stack follows the scroll orientation, so Both as well as Horizontal gives a
            // horizontal stack.
            var stackLayout = new StackLayout
            {
                Orientation = Orientation == ScrollOrientation.Vertical ? StackOrientation.Vertical : StackOrientation.Horizontal
            };

            foreach (var item in ItemsSource)
            {
                // IndexOf returns the first equal item, so duplicates share one index: in [a, b,
                // a] the third item gets 0.
                var indexOf = ItemsSource.ToList().IndexOf(item);

                // The fallback command captures this item and index, so ItemSelected reports them
                // as they were when the list was built.
                var cmd = SelectedCommand ?? new Command(obj =>
                {
                    var tappedEventArgs = new ItemTappedEventArgs(ItemsSource, item, indexOf);

                    ItemSelected?.Invoke(this, tappedEventArgs);
                });

                // The item itself is the tap parameter unless a SelectedCommandParameter was set.
                var parameter = SelectedCommandParameter ?? item;

                // The template has to produce a ViewCell; only its View is placed in the stack.
                var dataTemplate = ItemTemplate.CreateContent() as ViewCell;

                dataTemplate.View.BindingContext = item;
                dataTemplate.View.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = cmd,
                    CommandParameter = parameter,
                    NumberOfTapsRequired = 1
                });

                stackLayout.Children.Add(dataTemplate.View);
            }

            // Content is replaced only after every item view is built.
            Content = stackLayout;
        }

        private void TakeSelectedCommand(ICommand command)
        {
            // A null command leaves existing taps as they are, and nothing happens while Content
            // is not a StackLayout.
            foreach (var view in command == null ? Enumerable.Empty<View>() : (Content as StackLayout)?.Children ?? Enumerable.Empty<View>())
            {
                // The tap Render added is the item's last.
                view.GestureRecognizers.OfType<TapGestureRecognizer>().Last().Command = command;
            }
        }

        private void ChangeCenteredItem(object newValue)
        {
            CenteredItem = newValue;
            CenterItemSelection();
        }

        private static void HandleBindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue)
        {
            // A null value gives a null result, which GetValueOrDefault then treats as false.
            var oldValueIsINotifyCollectionChanged = oldValue?.GetType().GetTypeInfo().ImplementedInterfaces.Any(i => i == typeof(INotifyCollectionChanged));
            var newValueIsINotifyCollectionChanged = newValue?.GetType().GetTypeInfo().ImplementedInterfaces.Any(i => i == typeof(INotifyCollectionChanged));

            var self = (HorizontalScrollView) bindable;

            if (oldValueIsINotifyCollectionChanged.GetValueOrDefault())
                ((INotifyCollectionChanged) oldValue).CollectionChanged -= self.HandleCollectionChanged;

            if (newValueIsINotifyCollectionChanged.GetValueOrDefault())
                ((INotifyCollectionChanged) newValue).CollectionChanged += self.HandleCollectionChanged;

            // Render runs only when the reference changes, but the subscription is still moved
            // first.
            if (oldValue != newValue)
                self.Render();
        }

        /// <summary>
        /// Any add, remove or move rebuilds the whole list.
        /// </summary>
        private void HandleCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Render();
        }

        public void Dispose()
        {
            BindingContextChanged -= ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, EventArgs e)
        {
            CenterItemSelection();
        }

        public void CenterItemSelection()
        {
            // For example, with six items and CenteredItem equal to the third, the third view
            // (index 2) is centered; with five or fewer items there is no scrolling.
            if (ItemsSource != null && ItemsSource.Any() && ItemsSource.Count() > 5 && Content != null && CenteredItem != null)
            {
                var stackLayout = Content as StackLayout;

                try
                {
                    // An item not in the source gives index -1, so ElementAt throws and the catch
                    // below drops the scroll.
                    var frame = stackLayout.Children.ElementAt(CenteredItem != null ? ItemsSource.ToList().IndexOf(CenteredItem) : 0);
                    
                    // The scroll is queued on the main thread and jumps without animation.
                    Device.BeginInvokeOnMainThread(() => { this.ScrollToAsync(frame, ScrollToPosition.Center, false); });
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
