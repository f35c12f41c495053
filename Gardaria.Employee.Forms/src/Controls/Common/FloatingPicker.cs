/*
 * Wraps a standard picker in a stack of floating title, picker, underline and error label, and
 * keeps the control's SelectedItem and the inner picker's SelectedIndex in step. Code and bindings
 * set ItemsSource or SelectedItem; their callbacks look the item up by index and push it into the
 * picker under the _updatingSelection guard. A user pick flows the other way, from
 * SelectedIndexChanged to SelectedItem, and then raises PickerSelectedItem. After each change,
 * UpdateTitle moves the placeholder between the picker's own title and the label above it, and
 * IsValidChanged repaints the error text and underline.
 */
using System;
using System.Collections;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Base;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A picker with a floating title: the placeholder shows in the field while nothing is
    /// picked and rises above it once an item is. Under the picker are an underline of
    /// <see cref="LineColor"/> and the first error when the value is not valid.
    /// The inner picker is registered as "CustomPicker" (FindByName) and sits two layouts deep, so
    /// its Parent chain reaches this control at the third step.
    /// <see cref="PickerSelectedItem"/> is raised by the inner picker (it is the sender) when the
    /// user picks; <see cref="OnFocusLostEvent"/> and <see cref="PickerUnFocus"/> when the picker loses focus.
    /// </summary>
    public class FloatingPicker : ValidatableControl
    {
        /// <summary>
        /// The constructor registers the inner picker under this key in the control's own name
        /// scope.
        /// </summary>
        public const string CustomPickerName = "CustomPicker";

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource),
                                                                                              typeof(IList),
                                                                                              typeof(FloatingPicker),
                                                                                              null,
                                                                                              propertyChanged: OnItemsSourceChanged);

        /// <summary>
        /// This is two-way by default, so a pick reaches a bound source; the value is matched
        /// against ItemsSource with Equals, not only by reference.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem),
                                                                                               typeof(object),
                                                                                               typeof(FloatingPicker),
                                                                                               null,
                                                                                               BindingMode.TwoWay,
                                                                                               propertyChanged: OnSelectedItemChanged);

        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder),
                                                                                              typeof(string),
                                                                                              typeof(FloatingPicker),
                                                                                              string.Empty,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((FloatingPicker)bindable).UpdateTitle());

        public static readonly BindableProperty LineColorProperty = BindableProperty.Create(nameof(LineColor),
                                                                                            typeof(Color),
                                                                                            typeof(FloatingPicker),
                                                                                            Color.FromHex("#dddddd"),
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((FloatingPicker)bindable)._line.Color = (Color)newValue);

        /// <summary>
        /// Only a change runs SelectDefault here, but ItemsSource changes run it too, so a default
        /// is picked whichever of the two is set last.
        /// </summary>
        public static readonly BindableProperty FillDefaultProperty = BindableProperty.Create(nameof(FillDefault),
                                                                                              typeof(bool),
                                                                                              typeof(FloatingPicker),
                                                                                              false,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((FloatingPicker)bindable).SelectDefault());

        private readonly Picker _picker;
        private readonly Label _title;
        private readonly BoxView _line;
        private readonly Label _error;
        /// <summary>
        /// This is true while a callback writes SelectedIndex itself, so
        /// OnPickerSelectedIndexChanged does not read that write as a user pick and feed it back
        /// into SelectedItem.
        /// </summary>
        private bool _updatingSelection;

        public FloatingPicker()
        {
            _title = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#999999"),
                IsVisible = false
            };

            _picker = new Picker
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.FromHex("#333333"),
                BackgroundColor = Color.Transparent
            };
            _picker.SelectedIndexChanged += OnPickerSelectedIndexChanged;
            // Both unfocus events report this control as sender, unlike PickerSelectedItem, which
            // reports the inner picker. The false in FocusEventArgs marks that focus was lost.
            _picker.Unfocused += (sender, e) => OnFocusLostEvent?.Invoke(this, new FocusEventArgs(this, false));
            _picker.Unfocused += (sender, e) => PickerUnFocus?.Invoke(this, EventArgs.Empty);

            var pickerContainer = new Grid { Padding = new Thickness(0) };
            pickerContainer.Children.Add(_picker);

            // Property callbacks do not run for default values, so the default LineColor is copied
            // in here.
            _line = new BoxView { HeightRequest = 1, Color = LineColor };

            _error = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#D4470F"),
                IsVisible = false
            };

            var root = new StackLayout { Spacing = 0 };
            root.Children.Add(_title);
            root.Children.Add(pickerContainer);
            root.Children.Add(_line);
            root.Children.Add(_error);
            Content = root;

            // A fresh name scope on this control keeps the registered name local to it, so several
            // FloatingPickers on one page each resolve their own picker.
            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            ((INameScope)nameScope).RegisterName(CustomPickerName, _picker);

            // This shows the initial empty placeholder as the picker's title and keeps the
            // floating label hidden.
            UpdateTitle();
        }

        /// <summary>
        /// Raised by the inner picker when the user picks an item.
        /// </summary>
        public event EventHandler PickerSelectedItem;

        /// <summary>
        /// Raised when the picker loses focus.
        /// </summary>
        public event EventHandler<FocusEventArgs> OnFocusLostEvent;

        /// <summary>
        /// Raised when the picker loses focus, for handlers that take plain event arguments.
        /// </summary>
        public event EventHandler PickerUnFocus;

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public Color LineColor
        {
            get => (Color)GetValue(LineColorProperty);
            set => SetValue(LineColorProperty, value);
        }

        /// <summary>
        /// When set, the first item is picked while nothing else is.
        /// </summary>
        public bool FillDefault
        {
            get => (bool)GetValue(FillDefaultProperty);
            set => SetValue(FillDefaultProperty, value);
        }

        /// <summary>
        /// How each item is shown, e.g. {Binding Text}; the item's ToString() otherwise.
        /// </summary>
        public BindingBase ItemDisplayBinding
        {
            get => _picker.ItemDisplayBinding;
            set => _picker.ItemDisplayBinding = value;
        }

        public override void IsValidChanged()
        {
            base.IsValidChanged();
            // Errors may be null, and FirstOrDefault on an empty list also gives null; either way
            // the error label stays hidden.
            _error.Text = IsValid ? string.Empty : Errors?.FirstOrDefault();
            _error.IsVisible = !IsValid && !string.IsNullOrEmpty(_error.Text);
            // The underline takes the error colour while the value is invalid and goes back to the
            // current LineColor once it is valid.
            _line.Color = IsValid ? LineColor : Color.FromHex("#D4470F");
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FloatingPicker)bindable;
            // While the list and index are replaced, any SelectedIndexChanged the picker raises is
            // ignored, so SelectedItem is not cleared or changed by it.
            control._updatingSelection = true;
            control._picker.ItemsSource = (IList)newValue;
            // This finds the current item in the new list. If the item is missing, the picker
            // shows nothing, while SelectedItem keeps its value, which UpdateTitle counts as a
            // selection.
            control._picker.SelectedIndex = control.IndexOf(control.SelectedItem);
            control._updatingSelection = false;
            // This runs after the guard is lifted, so a default pick goes through SelectedItem's
            // own callback like any other.
            control.SelectDefault();
            control.UpdateTitle();
        }

        private static void OnSelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FloatingPicker)bindable;
            control._updatingSelection = true;
            // Example: with ItemsSource [A, B, C], setting SelectedItem to B moves the picker to
            // index 1; null, or an item not in the list, gives -1 and clears the picker.
            control._picker.SelectedIndex = control.IndexOf(newValue);
            control._updatingSelection = false;
            control.UpdateTitle();
        }

        private void OnPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updatingSelection)
            {
                return;
            }

            var items = _picker.ItemsSource;
            // The range check turns a cleared picker (index -1), or an index past the end of the
            // list, into null.
            SelectedItem = items != null && _picker.SelectedIndex >= 0 && _picker.SelectedIndex < items.Count
                ? items[_picker.SelectedIndex]
                : null;
            // This is raised only after SelectedItem, and through it a two-way binding, already
            // holds the new item.
            PickerSelectedItem?.Invoke(_picker, EventArgs.Empty);
        }

        private int IndexOf(object item)
        {
            var items = ItemsSource;
            if (items == null || item == null)
            {
                return -1;
            }

            for (var i = 0; i < items.Count; i++)
            {
                // The static Equals copes with null entries in the list and uses the item's own
                // Equals override, so an equal copy matches. With duplicates, the first match
                // wins.
                if (Equals(items[i], item))
                {
                    return i;
                }
            }

            return -1;
        }

        private void SelectDefault()
        {
            // Nothing happens for a missing or empty list, when an item is already picked, or when
            // FillDefault is false, so clearing the flag never clears a pick.
            if (FillDefault && SelectedItem == null && ItemsSource != null && ItemsSource.Count > 0)
            {
                SelectedItem = ItemsSource[0];
            }
        }

        private void UpdateTitle()
        {
            var hasSelection = SelectedItem != null;
            _title.Text = Placeholder;
            // The label rises above the field only when something is picked and there is a
            // placeholder to show; otherwise the placeholder stays in the picker's own title.
            _title.IsVisible = hasSelection && !string.IsNullOrEmpty(Placeholder);
            _picker.Title = hasSelection ? null : Placeholder;
        }
    }
}
