/*
 * Renders each item of a bindable ItemsSource through a DataTemplate into a stack inside a scroll
 * view, and tracks which rendered item is pressed. Setting ItemsSource, or a change raised by an
 * observable source, goes through HandleCollectionChange. That method keeps the private Views list
 * in step with the items by reusing views by position, then OnItemSourceChangedAction copies that
 * list into the stack's children. Pressed changes on item views flow back through
 * PressablePropertyChanged, which in single selection mode unpresses the others and writes
 * SelectedItem. Setting SelectedItem from outside presses the matching view instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Services.IModels.Pressables;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers
{
    public partial class PressableScrollableCollection
    {
        #region Private Fields

        /// <summary>
        /// Holds the one handler subscribed to the current observable ItemsSource, so it can be
        /// detached when ItemsSource is replaced.
        /// </summary>
        private NotifyCollectionChangedEventHandler _collectionChanged;

        #endregion
        #region Events

        /// <summary>
        /// Raised on the main thread after a press selects an item in single selection mode, with
        /// null sender and arguments.
        /// </summary>
        public event EventHandler PressedChanged;

        #endregion
        #region Properties

        /// <summary>
        /// Item views in item order: index i pairs with item i, and the stack's children are synced
        /// from this list.
        /// </summary>
        private List<View> Views { get; set; } = new List<View>();
        /// <summary>
        /// Raised each time ItemsSource is set, with an Add action and the new source, or an empty
        /// list if it was set to null; changes inside an observable source do not raise it.
        /// </summary>
        public event EventHandler<CollectionChangeEventArgs> OnItemsSourceChangedEvent;

        #endregion

        #region StyleProperties

        public static readonly BindableProperty ErrorAutomationIdProperty =
            BindableProperty.Create("ErrorAutomationId", typeof(string), typeof(PressableScrollableCollection), default(string), BindingMode.OneWay, null, OnErrorAutomationIdChanged);

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable<object>), typeof(PressableScrollableCollection), default(string), BindingMode.OneWay, null, OnItemsSourceChanged);
        public static readonly BindableProperty DataTemplateProperty =
            BindableProperty.Create("DataTemplate", typeof(DataTemplate), typeof(PressableScrollableCollection), default(DataTemplate));
        public static readonly BindableProperty OnSelectedItemChangedCommandProperty =
            BindableProperty.Create("OnSelectedItemChangedCommand", typeof(ICommand), typeof(PressableScrollableCollection), default(ICommand));
        /// <summary>
        /// Two-way, so a selection made by pressing an item flows back to the bound source.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create("SelectedItem", typeof(object), typeof(PressableScrollableCollection), null, BindingMode.TwoWay, propertyChanged: OnSelectedItemPropertyChanged);

        public static readonly BindableProperty StackSpacingProperty =
            BindableProperty.Create("StackSpacing", typeof(double), typeof(PressableScrollableCollection), 6.0, BindingMode.OneWay, propertyChanged: OnStackSpacingChanged);

        public static readonly BindableProperty IsScrollEnabledProperty =
            BindableProperty.Create("IsScrollEnabled", typeof(bool), typeof(PressableScrollableCollection), true, BindingMode.OneWay, propertyChanged: OnIsScrollEnabledPropertyChanged);

        #region Properties actions
        private static void OnErrorAutomationIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PressableScrollableCollection)bindable;

            // Null or empty ids are ignored, so clearing the property leaves the previous id on
            // LabelError.
            if (newValue is string errorAutomationId && !string.IsNullOrEmpty(errorAutomationId))
            {
                control.LabelError.AutomationId = errorAutomationId;
            }
        }

        public string ErrorAutomationId
        {
            get => (string)GetValue(ErrorAutomationIdProperty);
            set => SetValue(ErrorAutomationIdProperty, value);
        }

        public bool IsScrollEnabled
        {
            get => (bool)GetValue(IsScrollEnabledProperty);
            set => SetValue(IsScrollEnabledProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public DataTemplate DataTemplate
        {
            get => (DataTemplate)GetValue(DataTemplateProperty);
            set => SetValue(DataTemplateProperty, value);
        }

        /// <summary>
        /// True while existing views are rebound to new items, so Pressed changes caused by the new
        /// binding context are not handled as user presses.
        /// </summary>
        private bool BindingContextChanging { get; set; }

        public IEnumerable<object> ItemsSource
        {
            get => (IEnumerable<object>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public ICommand OnSelectedItemChangedCommand
        {
            get => (ICommand)GetValue(OnSelectedItemChangedCommandProperty);
            set => SetValue(OnSelectedItemChangedCommandProperty, value);
        }

        public double StackSpacing
        {
            get => (double)GetValue(StackSpacingProperty);
            set => SetValue(StackSpacingProperty, value);
        }

        /// <summary>
        /// Matches newValue against each view's BindingContext by reference and presses the match.
        /// Pressing it lets PressablePropertyChanged unpress the others in single mode and write
        /// the same value back, which does not re-enter this handler because the value is
        /// unchanged. A value with no matching view changes no presses, and the command then runs
        /// with a null parameter.
        /// </summary>
        private static void OnSelectedItemPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PressableScrollableCollection)bindable;
            // A disabled control ignores SelectedItem changes entirely: no view changes and the
            // command is not run.
            if (!control.IsEnabled)
            {
                return;
            }

            // Clean last selected control
            if (newValue == null)
            {
                // Every view is cast to IPressable here and in the press step below, so this path
                // expects templates to yield pressable views.
                foreach (var view in control.Views)
                {
                    ((IPressable)view).Pressed = false;
                }
            }

            // Set selected control
            var selectedControl =
                control.Views.FirstOrDefault(v => v.BindingContext == newValue);

            // Check if changed item is already selected
            if (selectedControl != null && !((IPressable)selectedControl).Pressed)
            {
                ((IPressable)selectedControl).Pressed = true;
            }

            // Notify selected item changed
            control.OnSelectedItemChangedCommand?.Execute(null);
        }

        /// <summary>
        /// Disabling scroll also hides both scroll bars; enabling restores their default
        /// visibility.
        /// </summary>
        private static void OnIsScrollEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PressableScrollableCollection)bindable;
            var scrollEnabled = (bool)newValue;
            
            control.ScrollView.IsScrollEnabled = scrollEnabled;
            control.ScrollView.VerticalScrollBarVisibility = scrollEnabled ? ScrollBarVisibility.Default : ScrollBarVisibility.Never;
            control.ScrollView.HorizontalScrollBarVisibility = scrollEnabled ? ScrollBarVisibility.Default : ScrollBarVisibility.Never;
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as PressableScrollableCollection;
            // Detaches the handler stored by the previous call before a new one replaces it.
            if (oldValue is INotifyCollectionChanged oldCollection && control?._collectionChanged != null)
            {
                oldCollection.CollectionChanged -= control._collectionChanged;
            }

            if (newValue is INotifyCollectionChanged notifyCollection)
            {
                // The handler ignores the event arguments and captures this call's values, so any
                // change to the source replays the whole collection through
                // HandleCollectionChange.
                control._collectionChanged = (sender, e) => HandleCollectionChange(control, oldValue, newValue);
                notifyCollection.CollectionChanged -= control._collectionChanged;
                notifyCollection.CollectionChanged += control._collectionChanged;
            }

            // Treats a null source as empty, so all views and stack children are removed;
            // otherwise enumerating the null source would throw.
            if (newValue == null)
            {
                newValue = new List<object>();
            }

            HandleCollectionChange(control, oldValue, newValue);

            control?.OnItemsSourceChangedEvent?.Invoke(control, new CollectionChangeEventArgs(CollectionChangeAction.Add, newValue));
        }

        /// <summary>
        /// Reuses views by position. With 3 views and 5 items, views 0 to 2 are rebound to items 0
        /// to 2 and views for items 3 and 4 are created. With 3 views and 2 items, views 0 and 1
        /// are rebound and the removal loop runs once, at i = 3, removing index 2. With no views
        /// yet, a fresh view is made for each item. The stack's children are then synced to the
        /// result.
        /// </summary>
        private static void HandleCollectionChange(PressableScrollableCollection control, object oldValue, object newValue)
        {
            var enumerable = (IEnumerable<object>)newValue;

            if (control.Views != null && control.Views.Any())
            {
                var iteratorItems = enumerable.ToArray();
                for (var i = 0; i < iteratorItems.Length; i++)
                {
                    // Raised inside the loop, so an empty item list never sets the flag; it is
                    // cleared after the removals.
                    control.BindingContextChanging = true;
                    var child = control.Views.ElementAtOrDefault(i);
                    if (child == null)
                    {
                        CreateTemplateView(control, iteratorItems[i]);
                        continue;
                    }

                    // Reference comparison, so an unchanged item keeps its view and binding
                    // untouched.
                    if (child.BindingContext != iteratorItems[i])
                    {
                        child.BindingContext = iteratorItems[i];
                    }
                }

                if (control.Views.Count > iteratorItems.Length)
                {
                    for (var i = control.Views.Count; i > iteratorItems.Length; i--)
                    {
                        control.Views.RemoveAt(i - 1);
                    }
                }
                control.BindingContextChanging = false;
            }
            else
            {
                control.Views = new List<View>();
                foreach (var o in enumerable)
                {
                    CreateTemplateView(control, o);
                }
            }

            control.OnItemSourceChangedAction(control, oldValue, newValue);
        }

        /// <summary>
        /// A DataTemplateSelector picks the template per item; any other template is used as is.
        /// The template must create a ViewCell; other content is dropped and that item gets no
        /// view.
        /// </summary>
        private static void CreateTemplateView(PressableScrollableCollection control, object obj)
        {
            var dataTemplate = control.DataTemplate is DataTemplateSelector templateSelector ? templateSelector.SelectTemplate(obj, control) :
                               control.DataTemplate;
            var content = dataTemplate.CreateContent() as ViewCell;

            if (content == null)
            {
                return;
            }

            content.View.BindingContext = obj;

            // Only pressable views report their presses back to the control.
            if (content.View is IPressable)
            {
                content.View.PropertyChanged -= (s, e) => PressablePropertyChanged(control, s, e);
                content.View.PropertyChanged += (s, e) => PressablePropertyChanged(control, s, e);
            }

            control.Views.Add(content.View);
        }

        private static void PressablePropertyChanged(PressableScrollableCollection control, object sender, PropertyChangedEventArgs e)
        {
            if (control.BindingContextChanging)
            {
                return;
            }

            if (e.PropertyName != nameof(IPressable.Pressed))
            {
                return;
            }

            // Any Pressed change, press or release, marks the control valid.
            control.IsValid = true;
            if (!((IPressable)sender).Pressed)
            {
                return;
            }

            // Check SelectionMode
            if (control.SelectionMode != PressableContainerSelectionMode.Single)
            {
                return;
            }

            // Check if we are currently updating item selection
            if (control.IsBusy)
            {
                // Guards against re-entry while the other views are unpressed and SelectedItem is
                // written.
                return;
            }

            control.IsBusy = true;

            // Remove pressed status from all controls except from sender
            foreach (var view in control.Views.Where(view => view != sender))
            {
                if (view is IPressable pressable)
                {
                    // Each release raises this handler again for that view, but those calls return
                    // at the Pressed check above.
                    pressable.Pressed = false;
                }
            }

            // Set selected item
            if (((IPressable)sender).Pressed)
            {
                // Writing SelectedItem runs OnSelectedItemPropertyChanged, which finds the sender
                // already pressed and only runs the selection command.
                control.SelectedItem = (sender as View)?.BindingContext;
            }

            // Call on main thread to avoid threading issues with page push
            Device.BeginInvokeOnMainThread(() =>
            {
                // Notify item selection
                control.PressedChanged?.Invoke(null, null);

                // Notify command
                control.PressedCommand?.Execute(null);
            });

            // Cleared before the queued notification runs, so IsBusy covers only the synchronous
            // part.
            control.IsBusy = false;
        }

        /// <summary>
        /// Applied directly to the stack; the default spacing is 6.
        /// </summary>
        private static void OnStackSpacingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PressableScrollableCollection)bindable;
            var value = (double)newValue;
            control.StackObjContainer.Spacing = value;
        }

        /// <summary>
        /// Syncs the stack's children to Views the same way HandleCollectionChange syncs Views to
        /// the items. A child at a matching position takes that view's binding context, a missing
        /// position gets the view appended, and extra trailing children are removed. When the stack
        /// is empty, all views are added in order. Being virtual, a subclass can replace how views
        /// are placed.
        /// </summary>
        public virtual void OnItemSourceChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PressableScrollableCollection)bindable;

            if (control.StackObjContainer.Children.Any())
            {
                var views = control.Views.ToArray();
                for (var i = 0; i < views.Length; i++)
                {
                    var child = control.StackObjContainer.Children.ElementAtOrDefault(i);
                    if (child == null)
                    {
                        control.StackObjContainer.Children.Add(views[i]);
                        continue;
                    }

                    if (child.BindingContext != views[i].BindingContext)
                    {
                        child.BindingContext = views[i].BindingContext;
                    }
                }

                if (control.StackObjContainer.Children.Count > views.Length)
                {
                    for (var i = control.StackObjContainer.Children.Count; i > views.Length; i--)
                    {
                        control.StackObjContainer.Children.RemoveAt(i - 1);
                    }
                }
            }
            else
            {
                foreach (var view in control.Views)
                {
                    control.StackObjContainer.Children.Add(view);
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Any orientation other than Horizontal gives vertical scrolling and stacking, so the
        /// scroll view and the stack always share one orientation.
        /// </summary>
        public override void OnOrientationChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PressableScrollableCollection)bindable;

            if (PressableContainerOrientation.Horizontal == (PressableContainerOrientation)newValue)
            {
                control.ScrollView.Orientation = ScrollOrientation.Horizontal;
                control.StackObjContainer.Orientation = StackOrientation.Horizontal;
            }
            else
            {
                control.ScrollView.Orientation = ScrollOrientation.Vertical;
                control.StackObjContainer.Orientation = StackOrientation.Vertical;
            }
        }

        public PressableScrollableCollection()
        {
            InitializeComponent();
        }

        public override void OnSpacingContentAction(BindableObject bindable, object oldValue, object newValue)
        {
            // The unboxing cast requires newValue to be a boxed int, unlike StackSpacing, which
            // takes a double.
            StackObjContainer.Spacing = (int)newValue;
            // Makes the stack lay out its children again with the new spacing.
            StackObjContainer.ForceLayout();
        }

        public override void IsValidChanged()
        {
            base.IsValidChanged();

            // When invalid, LabelError shows the first error, or no text if there are none, and
            // becomes visible.
            if (!IsValid)
            {
                LabelError.Text = Errors.FirstOrDefault();
                LabelError.IsVisible = true;
                return;
            }

            LabelError.IsVisible = false;
        }
    }
}
