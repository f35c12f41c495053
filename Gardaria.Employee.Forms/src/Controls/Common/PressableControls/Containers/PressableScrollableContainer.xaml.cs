/*
 * Turns a list of views into a scrollable row or column of selectable items and keeps their
 * pressed state in step with the SelectedValue and SelectedIndex properties. When ItemSource is
 * set, each IPressable item is subscribed to, and its views replace the old ones in
 * StackObjContainer. A press on an item reaches PressablePropertyChanged, which marks the control
 * valid. In Single selection mode it then releases the other items, writes the pressed item's
 * Value into SelectedValue and raises PressedChanged and PressedCommand. Setting SelectedValue or
 * SelectedIndex from outside presses the matching item, which re-enters that same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Services.IModels.Pressables;
using Gardaria.Employee.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers
{
    public partial class PressableScrollableContainer : BasePressableContainer
    {
        /// <summary>
        /// Raised, like PressedCommand, after a press selects an item in Single selection mode.
        /// </summary>
        public event EventHandler PressedChanged;

        public bool IsMandatory
        {
            get => (bool)GetValue(IsMandatoryProperty);
            set => SetValue(IsMandatoryProperty, value);
        }

        public bool IsScrollEnabled
        {
            get => (bool)GetValue(IsScrollEnabledProperty);
            set => SetValue(IsScrollEnabledProperty, value);
        }

        public string SelectedValue
        {
            get => (string)GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }

        /// <summary>
        /// Any View may be listed, but only items that implement IPressable take part in selection.
        /// Any other item is only displayed.
        /// </summary>
        public IList<View> ItemSource
        {
            get => (IList<View>)GetValue(ItemSourceProperty);
            set => SetValue(ItemSourceProperty, value);
        }

        public int? SelectedIndex
        {
            get => (int?)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }
        
        /// <summary>
        /// Scrolling defaults to enabled; mandatory defaults to false, and the item list, index and
        /// value default to null.
        /// </summary>
        public static readonly BindableProperty IsMandatoryProperty = BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(PressableScrollableContainer), defaultValue: false, propertyChanged: OnIsMandatoryPropertyChanged);
        public static readonly BindableProperty ItemSourceProperty = BindableProperty.Create(nameof(ItemSource), typeof(IList<View>), typeof(PressableScrollableContainer), null, propertyChanged: OnItemSourceChanged);
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int?), typeof(PressableScrollableContainer), null, propertyChanged: OnSelectedIndexChanged);
        public static readonly BindableProperty SelectedValueProperty = BindableProperty.Create(nameof(SelectedValue), typeof(string), typeof(PressableScrollableContainer), null, propertyChanged: OnSelectedValuePropertyChanged);
        public static readonly BindableProperty IsScrollEnabledProperty = BindableProperty.Create(nameof(IsScrollEnabled), typeof(bool), typeof(PressableScrollableContainer), true, propertyChanged: OnIsScrollEnabledPropertyChanged);

        /// <summary>
        /// Appends the mandatory-question resource text to Title each time a bool value arrives
        /// here.
        /// </summary>
        private static void OnIsMandatoryPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PressableScrollableContainer)bindable;

            if (newValue is bool)
            {
                control.Title += AppResources.FieldControlBase_MandatoryQuestion;
            }
        }

        /// <summary>
        /// Maps a selected value back onto the items by comparing it with each IPressable's Value
        /// string.
        /// </summary>
        private static void OnSelectedValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PressableScrollableContainer)bindable;

            var pressables = control.ItemSource?.OfType<IPressable>() ?? Enumerable.Empty<IPressable>();

            // A null value releases every item before the lookup below runs.
            if (newValue == null)
            {
                foreach (var pressable in pressables)
                {
                    pressable.Pressed = false;
                }
            }

            // A null value is matched against the empty string, so an item whose Value is empty
            // would still be pressed after the clear above.
            var pressableSelected = pressables.FirstOrDefault(p => p.Value == (newValue != null ? newValue.ToString() : string.Empty));
        
            // Pressing an item that is not yet pressed raises its PropertyChanged. In Single mode,
            // PressablePropertyChanged then releases the other items.
            if (pressableSelected != null && !pressableSelected.Pressed)
            {
                pressableSelected.Pressed = true;
            }
        }

        /// <summary>
        /// A null index is ignored; an index leaves the other items as they are unless the press
        /// triggers Single-mode handling.
        /// </summary>
        private static void OnSelectedIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue == null)
            {
                return;
            }
            var control = (PressableScrollableContainer)bindable;
            var index = (int)newValue;
            (control.ItemSource[index] as IPressable).Pressed = true;
        }

        private static void OnIsScrollEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PressableScrollableContainer)bindable;

            // Turning scrolling off also hides both scroll bars, so a list that cannot move does
            // not show one.
            var isEnabled = (bool)newValue;

            control.ScrollView.IsScrollEnabled = isEnabled;
            control.ScrollView.VerticalScrollBarVisibility = (isEnabled ? ScrollBarVisibility.Default : ScrollBarVisibility.Never);
            control.ScrollView.HorizontalScrollBarVisibility = (isEnabled ? ScrollBarVisibility.Default : ScrollBarVisibility.Never);
        }

        private static void OnItemSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PressableScrollableContainer)bindable;

            // A null list is treated as empty, so the old children are removed and nothing is
            // added.
            var viewsItems = (IEnumerable<View>)newValue ?? Enumerable.Empty<View>();

            foreach (var item in viewsItems)
            {
                if (item is IPressable)
                {
                    item.PropertyChanged -= (sender, e) => PressablePropertyChanged(control, sender, e);
                    item.PropertyChanged += (sender, e) => PressablePropertyChanged(control, sender, e);
                }
            }

            // Subscription happens before the views are added to the layout.
            control.OnItemSourceChangedAction(control, oldValue, newValue, viewsItems);
        }

        /// <summary>
        /// Handles PropertyChanged from each pressable item; only changes to Pressed are acted on.
        /// </summary>
        private static void PressablePropertyChanged(PressableScrollableContainer control, object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(IPressable.Pressed))
            {
                return;
            }

            // Both presses and releases mark the control valid, before the checks below can return
            // early.
            control.IsValid = true;

            var pressable = sender as IPressable;

            if (!pressable.Pressed)
            {
                return;
            }

            if (control.SelectionMode != PressableContainerSelectionMode.Single)
            {
                return;
            }

            // IsBusy blocks re-entry, because the releases and the SelectedValue write below raise
            // further property changes on the same control.
            if (control.IsBusy)
            {
                return;
            }

            control.IsBusy = true;

            // For example, with items A, B and C where B is pressed, A and C are set to unpressed.
            // Each of those releases returns early above, because Pressed is false.
            foreach (var item in control.ItemSource)
            {
                if (item == sender)
                {
                    continue;
                }

                if (item is IPressable)
                {
                    ((IPressable)item).Pressed = false;
                }
            }

            // The event and the command are queued on the main thread. They therefore run after
            // this handler has finished and SelectedValue already holds the new value.
            Device.BeginInvokeOnMainThread(() =>
            {
                control.PressedChanged?.Invoke(control, EventArgs.Empty);
                control.PressedCommand?.Execute(null);
            });

            // Always true at this point, because other modes returned earlier.
            if (control.SelectionMode == PressableContainerSelectionMode.Single)
            {
                // Writing SelectedValue calls OnSelectedValuePropertyChanged, which finds the item
                // already pressed and leaves it unchanged.
                control.SelectedValue = ((IPressable)sender).Value;
            }

            control.IsBusy = false;
        }


        // Constructor

        public PressableScrollableContainer()
        {
            InitializeComponent();
        }

        // Virtual Methods

        public override void OnOrientationChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PressableScrollableContainer)bindable;

            // Horizontal lays out the scroll view and its stack side by side; every other
            // orientation value falls back to vertical.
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

        public virtual void OnItemSourceChangedAction(BindableObject bindable, object oldValue, object newValue, IEnumerable<View> views)
        {
            var control = (PressableScrollableContainer)bindable;


            // Old views are removed first. A view that appears in both lists is therefore taken
            // out and added back, not shown twice.
            if (oldValue is IEnumerable<View> oldViews)
            {
                foreach (var item in oldViews)
                {
                    control.StackObjContainer.Children.Remove(item);
                }
            }

            // Views are added in list order, so the stack shows the items in ItemSource order.
            foreach (var item in views)
            {
                control.StackObjContainer.Children.Add(item);
            }
        }

        public override void IsValidChanged()
        {
            base.IsValidChanged();

            // When invalid, the first entry of Errors is shown. When valid, the error label is
            // hidden and its old text is left in place.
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
