/*
 * Provides the shared shell for pressable containers: a title label above a ContentView that hosts
 * whatever layout ChildContent supplies, with bindable settings for orientation, spacing,
 * selection mode and a command. Orientation and spacing changes go to virtual hooks that do
 * nothing here, so derived containers override them to rearrange their items. SelectionMode,
 * PressedCommand and IsBusy are plain values with no callbacks here. The title label shows only
 * while Title is non-empty.
 */
using System.Windows.Input;
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base
{
    /// <summary>
    /// A titled group of pressable items (the answers of a question). Derived containers lay the
    /// items out in <see cref="ChildContent"/> and react to <see cref="Orientation"/> and
    /// <see cref="SpacingContent"/>; in Single selection mode pressing one item releases the
    /// others, and <see cref="PressedCommand"/> runs after each press.
    /// </summary>
    public class BasePressableContainer : ValidatableControl
    {
        /// <summary>
        /// Whether one item (Single) or several (Multiple) can be pressed at a time.
        /// </summary>
        public enum PressableContainerSelectionMode
        {
            /// <summary>
            /// Single is the default of SelectionModeProperty.
            /// </summary>
            Single,
            Multiple
        }

        /// <summary>
        /// Setting a new view replaces the previous one inside the host ContentView.
        /// </summary>
        public static readonly BindableProperty ChildContentProperty = BindableProperty.Create(nameof(ChildContent),
                                                                                               typeof(View),
                                                                                               typeof(BasePressableContainer),
                                                                                               null,
                                                                                               propertyChanged: (bindable, oldValue, newValue) => ((BasePressableContainer)bindable)._childContainer.Content = (View)newValue);

        /// <summary>
        /// Only a change away from the Horizontal default reaches the hook, and it gets this
        /// control as bindable plus old and new values. The default orientation is never delivered
        /// to it, so a derived container applies that itself.
        /// </summary>
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation),
                                                                                              typeof(PressableContainerOrientation),
                                                                                              typeof(BasePressableContainer),
                                                                                              PressableContainerOrientation.Horizontal,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((BasePressableContainer)bindable).OnOrientationChangedAction(bindable, oldValue, newValue));

        /// <summary>
        /// This defaults to 6; as with Orientation, the hook runs only on a change, so the initial
        /// spacing is not delivered to it.
        /// </summary>
        public static readonly BindableProperty SpacingContentProperty = BindableProperty.Create(nameof(SpacingContent),
                                                                                                 typeof(int),
                                                                                                 typeof(BasePressableContainer),
                                                                                                 6,
                                                                                                 propertyChanged: (bindable, oldValue, newValue) => ((BasePressableContainer)bindable).OnSpacingContentAction(bindable, oldValue, newValue));

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title),
                                                                                        typeof(string),
                                                                                        typeof(BasePressableContainer),
                                                                                        null,
                                                                                        propertyChanged: (bindable, oldValue, newValue) => ((BasePressableContainer)bindable).UpdateTitle());

        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(nameof(TitleColor),
                                                                                             typeof(Color),
                                                                                             typeof(BasePressableContainer),
                                                                                             Color.FromHex("#333333"),
                                                                                             propertyChanged: (bindable, oldValue, newValue) => ((BasePressableContainer)bindable)._title.TextColor = (Color)newValue);

        public static readonly BindableProperty TitleFontSizeProperty = BindableProperty.Create(nameof(TitleFontSize),
                                                                                                typeof(double),
                                                                                                typeof(BasePressableContainer),
                                                                                                15d,
                                                                                                propertyChanged: (bindable, oldValue, newValue) => ((BasePressableContainer)bindable)._title.FontSize = (double)newValue);

        /// <summary>
        /// This has no change callback, so a new mode takes effect only when it is next read.
        /// </summary>
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode),
                                                                                                typeof(PressableContainerSelectionMode),
                                                                                                typeof(BasePressableContainer),
                                                                                                PressableContainerSelectionMode.Single);

        /// <summary>
        /// The command is stored without a callback, so replacing it needs no unhooking here.
        /// </summary>
        public static readonly BindableProperty PressedCommandProperty = BindableProperty.Create(nameof(PressedCommand),
                                                                                                 typeof(ICommand),
                                                                                                 typeof(BasePressableContainer),
                                                                                                 null);

        private readonly Label _title;
        /// <summary>
        /// This is the host for ChildContent, so swapping the items' layout leaves the title in
        /// place.
        /// </summary>
        private readonly ContentView _childContainer;

        public BasePressableContainer()
        {
            // Callbacks do not run for default values, so the default TitleColor and TitleFontSize
            // are copied into the label here. The label starts hidden because Title starts null.
            _title = new Label
            {
                TextColor = TitleColor,
                FontSize = TitleFontSize,
                Margin = new Thickness(0, 0, 0, 8),
                IsVisible = false
            };
            _childContainer = new ContentView();

            // Spacing 0 leaves the title's bottom margin of 8 as the only gap, and a hidden title
            // takes no space, so the items move up to the top.
            var layout = new StackLayout { Spacing = 0 };
            layout.Children.Add(_title);
            layout.Children.Add(_childContainer);
            Content = layout;
        }

        /// <summary>
        /// The layout holding the items.
        /// </summary>
        public View ChildContent
        {
            get => (View)GetValue(ChildContentProperty);
            set => SetValue(ChildContentProperty, value);
        }

        public PressableContainerOrientation Orientation
        {
            get => (PressableContainerOrientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public int SpacingContent
        {
            get => (int)GetValue(SpacingContentProperty);
            set => SetValue(SpacingContentProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public Color TitleColor
        {
            get => (Color)GetValue(TitleColorProperty);
            set => SetValue(TitleColorProperty, value);
        }

        public double TitleFontSize
        {
            get => (double)GetValue(TitleFontSizeProperty);
            set => SetValue(TitleFontSizeProperty, value);
        }

        public PressableContainerSelectionMode SelectionMode
        {
            get => (PressableContainerSelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        /// <summary>
        /// Run (without parameter) after an item has been pressed in Single mode.
        /// </summary>
        public ICommand PressedCommand
        {
            get => (ICommand)GetValue(PressedCommandProperty);
            set => SetValue(PressedCommandProperty, value);
        }

        /// <summary>
        /// True while the container is updating the pressed states itself, so the changes it
        /// makes are not taken for new presses.
        /// </summary>
        public bool IsBusy { get; set; }

        /// <summary>
        /// Lays the items out along the new orientation.
        /// </summary>
        public virtual void OnOrientationChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Puts the new spacing between the items.
        /// </summary>
        public virtual void OnSpacingContentAction(BindableObject bindable, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Runs on every Title change.
        /// </summary>
        private void UpdateTitle()
        {
            _title.Text = Title;
            // A null or empty Title hides the label, which also drops its margin from the layout.
            _title.IsVisible = !string.IsNullOrEmpty(Title);
        }
    }
}
