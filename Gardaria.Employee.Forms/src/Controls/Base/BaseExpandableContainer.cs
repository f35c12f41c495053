/*
 * Builds a frame with a tappable header, a separator one unit high and a body, stacked vertically.
 * Derived classes supply the header view, and the body comes from ContentContainer. IsCollapsed is
 * the only state. A header tap flips it, and its property callback first runs the virtual
 * CollapseChanged, which hides or shows the body, refreshes the separator and may scroll the
 * parent, and then raises OnCollapsedChanged. The padding, margin and border properties are
 * forwarded straight to the inner views.
 */
using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Base
{
    /// <summary>
    /// A bordered box with a header and a body (<see cref="ContentContainer"/>). Tapping the
    /// header collapses or expands the body; <see cref="IsCollapsed"/> can also be bound. Each
    /// change calls <see cref="CollapseChanged"/> and raises <see cref="OnCollapsedChanged"/>.
    /// Derived containers fill the header through <see cref="HeaderContent"/>. A container that is
    /// not <see cref="IsCollapsable"/> ignores taps on its header; one given a
    /// <see cref="ParentScrollView"/> scrolls it to show itself when it expands.
    /// </summary>
    public class BaseExpandableContainer : ValidatableControl
    {
        /// <summary>
        /// Defaults to expanded. Two-way, so a header tap is written back to the bound source. The
        /// callback runs only on an actual change, so setting the current value again raises no
        /// event.
        /// </summary>
        public static readonly BindableProperty IsCollapsedProperty = BindableProperty.Create(nameof(IsCollapsed),
                                                                                              typeof(bool),
                                                                                              typeof(BaseExpandableContainer),
                                                                                              false,
                                                                                              BindingMode.TwoWay,
                                                                                              propertyChanged: OnIsCollapsedPropertyChanged);

        /// <summary>
        /// Forwarded to the body view. Content itself holds the frame, so the body is set through
        /// this property, not through Content.
        /// </summary>
        public static readonly BindableProperty ContentContainerProperty = BindableProperty.Create(nameof(ContentContainer),
                                                                                                   typeof(View),
                                                                                                   typeof(BaseExpandableContainer),
                                                                                                   null,
                                                                                                   propertyChanged: (bindable, oldValue, newValue) => ((BaseExpandableContainer)bindable)._body.Content = (View)newValue);

        /// <summary>
        /// The constructor copies this default into the header, because the callback does not run
        /// for a default value.
        /// </summary>
        public static readonly BindableProperty HeaderPaddingProperty = BindableProperty.Create(nameof(HeaderPadding),
                                                                                                typeof(Thickness),
                                                                                                typeof(BaseExpandableContainer),
                                                                                                new Thickness(10, 0),
                                                                                                propertyChanged: (bindable, oldValue, newValue) => ((BaseExpandableContainer)bindable)._header.Padding = (Thickness)newValue);

        /// <summary>
        /// Forwarded like HeaderPadding. The zero defaults match a new ContentView, so the
        /// constructor does not copy them.
        /// </summary>
        public static readonly BindableProperty ContentPaddingProperty = BindableProperty.Create(nameof(ContentPadding),
                                                                                                 typeof(Thickness),
                                                                                                 typeof(BaseExpandableContainer),
                                                                                                 new Thickness(0),
                                                                                                 propertyChanged: (bindable, oldValue, newValue) => ((BaseExpandableContainer)bindable)._body.Padding = (Thickness)newValue);

        public static readonly BindableProperty ContentMarginProperty = BindableProperty.Create(nameof(ContentMargin),
                                                                                                typeof(Thickness),
                                                                                                typeof(BaseExpandableContainer),
                                                                                                new Thickness(0),
                                                                                                propertyChanged: (bindable, oldValue, newValue) => ((BaseExpandableContainer)bindable)._body.Margin = (Thickness)newValue);

        /// <summary>
        /// Forwarded to the frame. The constructor copies the Transparent default, so no border
        /// shows until a colour is set.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor),
                                                                                              typeof(Color),
                                                                                              typeof(BaseExpandableContainer),
                                                                                              Color.Transparent,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((BaseExpandableContainer)bindable)._frame.BorderColor = (Color)newValue);

        /// <summary>
        /// Recomputes visibility instead of assigning the flag, because a collapsed container keeps
        /// the separator hidden whatever the flag says.
        /// </summary>
        public static readonly BindableProperty IsHeaderSeparatorVisibleProperty = BindableProperty.Create(nameof(IsHeaderSeparatorVisible),
                                                                                                           typeof(bool),
                                                                                                           typeof(BaseExpandableContainer),
                                                                                                           false,
                                                                                                           propertyChanged: (bindable, oldValue, newValue) => ((BaseExpandableContainer)bindable).UpdateSeparator());

        public static readonly BindableProperty IsCollapsableProperty = BindableProperty.Create(nameof(IsCollapsable),
                                                                                                typeof(bool),
                                                                                                typeof(BaseExpandableContainer),
                                                                                                true);

        public static readonly BindableProperty ParentScrollViewProperty = BindableProperty.Create(nameof(ParentScrollView),
                                                                                                   typeof(ScrollView),
                                                                                                   typeof(BaseExpandableContainer),
                                                                                                   null);

        private readonly Frame _frame;
        private readonly ContentView _header;
        private readonly BoxView _separator;
        private readonly ContentView _body;

        public BaseExpandableContainer()
        {
            // HeaderPadding still holds its default here and its callback never ran, so the value
            // is copied by hand.
            _header = new ContentView { Padding = HeaderPadding };
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) =>
            {
                // Only the tap is guarded. Setting IsCollapsed in code or through a binding still
                // collapses and expands the body.
                if (IsCollapsable)
                {
                    // Goes through the bindable property, so the change reaches CollapseChanged,
                    // the event and the bound source.
                    IsCollapsed = !IsCollapsed;
                }
            };
            // The recognizer sits on the header view, not on its content, so replacing
            // HeaderContent keeps the toggle, and taps on the header padding count too.
            _header.GestureRecognizers.Add(tap);

            // Starts hidden to match the false default of IsHeaderSeparatorVisible.
            _separator = new BoxView { HeightRequest = 1, Color = Color.FromHex("#DDDDDD"), IsVisible = false };
            _body = new ContentView();

            // Spacing 0 keeps header, separator and body flush, so the separator is the only line
            // between them.
            var layout = new StackLayout { Spacing = 0 };
            layout.Children.Add(_header);
            layout.Children.Add(_separator);
            layout.Children.Add(_body);

            // With no padding, header and body reach the rounded border. No shadow and a
            // transparent fill let the page background show through.
            _frame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                CornerRadius = 5,
                BorderColor = BorderColor,
                BackgroundColor = Color.Transparent,
                Content = layout
            };
            Content = _frame;
        }

        /// <summary>
        /// Raised after IsCollapsed has changed; the sender is the container.
        /// </summary>
        public event EventHandler OnCollapsedChanged;

        public bool IsCollapsed
        {
            get => (bool)GetValue(IsCollapsedProperty);
            set => SetValue(IsCollapsedProperty, value);
        }

        public View ContentContainer
        {
            get => (View)GetValue(ContentContainerProperty);
            set => SetValue(ContentContainerProperty, value);
        }

        public Thickness HeaderPadding
        {
            get => (Thickness)GetValue(HeaderPaddingProperty);
            set => SetValue(HeaderPaddingProperty, value);
        }

        public Thickness ContentPadding
        {
            get => (Thickness)GetValue(ContentPaddingProperty);
            set => SetValue(ContentPaddingProperty, value);
        }

        public Thickness ContentMargin
        {
            get => (Thickness)GetValue(ContentMarginProperty);
            set => SetValue(ContentMarginProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public bool IsHeaderSeparatorVisible
        {
            get => (bool)GetValue(IsHeaderSeparatorVisibleProperty);
            set => SetValue(IsHeaderSeparatorVisibleProperty, value);
        }

        /// <summary>
        /// Whether a tap on the header collapses or expands the body.
        /// </summary>
        public bool IsCollapsable
        {
            get => (bool)GetValue(IsCollapsableProperty);
            set => SetValue(IsCollapsableProperty, value);
        }

        /// <summary>
        /// The scroll view holding the container, scrolled to the container when it expands.
        /// </summary>
        public ScrollView ParentScrollView
        {
            get => (ScrollView)GetValue(ParentScrollViewProperty);
            set => SetValue(ParentScrollViewProperty, value);
        }

        /// <summary>
        /// What the header shows.
        /// </summary>
        protected View HeaderContent
        {
            get => _header.Content;
            set => _header.Content = value;
        }

        /// <summary>
        /// Shows or hides the body; derived containers add their own reaction (e.g. turn an arrow).
        /// </summary>
        public virtual void CollapseChanged(bool newValue)
        {
            // Collapsed hides the body and expanded shows it. UpdateSeparator reads IsCollapsed,
            // which the property already holds when the callback calls this method.
            _body.IsVisible = !newValue;
            UpdateSeparator();

            // Scrolls only on expanding. The scroll task is not awaited, so this method returns
            // while the animation runs.
            if (!newValue && ParentScrollView != null)
            {
                ParentScrollView.ScrollToAsync(this, ScrollToPosition.MakeVisible, true);
            }
        }

        private void UpdateSeparator()
        {
            // Flag on and expanded: shown. Flag on and collapsed: hidden. Flag off: always hidden.
            _separator.IsVisible = IsHeaderSeparatorVisible && !IsCollapsed;
        }

        private static void OnIsCollapsedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var container = (BaseExpandableContainer)bindable;
            // CollapseChanged runs before the event, so handlers see the body already shown or
            // hidden. An override that skips the base call leaves the body and separator as they
            // were.
            container.CollapseChanged((bool)newValue);
            container.OnCollapsedChanged?.Invoke(container, EventArgs.Empty);
        }
    }
}
