/*
 * Draws a filled circle with an optional ring and centred text by stacking three views in one grid
 * cell: a ring box that fills the shape, a circle box inset by the border width, and a label on
 * top. The constructor, every change to a size, colour or border property, and each new layout
 * size (when the circle follows the view's size) all go through UpdateShape. UpdateShape
 * recomputes requests, placement, corner radii, colours and font size from the current values.
 * TextValue and TextColor bypass it and write straight to the label.
 */
using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A circle (a status dot, a bullet, a numbered or "i" badge) of <see cref="CircleColor"/>,
    /// <see cref="CircleWidth"/> by <see cref="CircleHeight"/> units (the view's own width or
    /// height where they are not set), centred in the view, with an
    /// optional ring of <see cref="BorderColor"/> <see cref="BorderWidth"/> units wide and an
    /// optional <see cref="TextValue"/> in its middle. The view's own background shows around the
    /// circle when the view is larger than it.
    /// </summary>
    public class CircleView : ContentView
    {
        public static readonly BindableProperty CircleColorProperty = BindableProperty.Create(nameof(CircleColor), typeof(Color), typeof(CircleView), Color.Default,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((CircleView)bindable).UpdateShape());

        /// <summary>
        /// A value of 0 or less (the default -1) means the circle takes the view's own height;
        /// CircleWidth follows the same rule for width.
        /// </summary>
        public static readonly BindableProperty CircleHeightProperty = BindableProperty.Create(nameof(CircleHeight), typeof(double), typeof(CircleView), -1d,
                                                                                               propertyChanged: (bindable, oldValue, newValue) => ((CircleView)bindable).UpdateShape());

        public static readonly BindableProperty CircleWidthProperty = BindableProperty.Create(nameof(CircleWidth), typeof(double), typeof(CircleView), -1d,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((CircleView)bindable).UpdateShape());

        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CircleView), Color.Transparent,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((CircleView)bindable).UpdateShape());

        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(CircleView), 0d,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((CircleView)bindable).UpdateShape());

        public static readonly BindableProperty TextValueProperty = BindableProperty.Create(nameof(TextValue), typeof(string), typeof(CircleView), null,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((CircleView)bindable)._label.Text = (string)newValue);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(CircleView), Color.Default,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((CircleView)bindable)._label.TextColor = (Color)newValue);

        /// <summary>
        /// The ring fills the whole shape and shows as the border only in the band that the inset
        /// circle leaves uncovered.
        /// </summary>
        private readonly BoxView _ring;
        private readonly BoxView _circle;
        private readonly Label _label;
        private readonly Grid _shape;

        public CircleView()
        {
            _ring = new BoxView();
            _circle = new BoxView();
            _label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold
            };

            // InputTransparent keeps touches from being taken by the shape.
            _shape = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Padding = 0,
                InputTransparent = true
            };
            // All children share the grid's single cell, and later ones draw on top, so the ring
            // sits behind the circle and the label sits above both.
            _shape.Children.Add(_ring);
            _shape.Children.Add(_circle);
            _shape.Children.Add(_label);

            Padding = 0;
            Content = _shape;
            // This first call runs before any layout, while Width and Height are still negative,
            // so UpdateShape clamps them to 0; OnSizeAllocated runs it again once a real size is
            // known.
            UpdateShape();
        }

        public Color CircleColor
        {
            get => (Color)GetValue(CircleColorProperty);
            set => SetValue(CircleColorProperty, value);
        }

        public double CircleHeight
        {
            get => (double)GetValue(CircleHeightProperty);
            set => SetValue(CircleHeightProperty, value);
        }

        public double CircleWidth
        {
            get => (double)GetValue(CircleWidthProperty);
            set => SetValue(CircleWidthProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public double BorderWidth
        {
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        /// <summary>
        /// The text shown in the middle of the circle.
        /// </summary>
        public string TextValue
        {
            get => (string)GetValue(TextValueProperty);
            set => SetValue(TextValueProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Only a dimension left to follow the view's size can change here; with both
            // CircleWidth and CircleHeight set, the shape does not depend on the allocation, so
            // nothing is recomputed.
            if (CircleWidth <= 0 || CircleHeight <= 0)
            {
                UpdateShape();
            }
        }

        private void UpdateShape()
        {
            // Example: CircleWidth 20, CircleHeight unset and a view 30 high give width 20 and
            // height 30.
            var width = CircleWidth > 0 ? CircleWidth : Math.Max(0, Width);
            var height = CircleHeight > 0 ? CircleHeight : Math.Max(0, Height);
            // The border is limited to half the smaller side, so the ring never exceeds the
            // radius. With width 20, height 30 and BorderWidth 15, border becomes 10 and the
            // circle's radius 0; a negative BorderWidth becomes 0.
            var border = Math.Max(0, Math.Min(BorderWidth, Math.Min(width, height) / 2));

            // A set dimension becomes a fixed request with centred placement; an unset one drops
            // the request (-1) and fills the view instead.
            _shape.WidthRequest = CircleWidth > 0 ? CircleWidth : -1;
            _shape.HeightRequest = CircleHeight > 0 ? CircleHeight : -1;
            _shape.HorizontalOptions = CircleWidth > 0 ? LayoutOptions.Center : LayoutOptions.Fill;
            _shape.VerticalOptions = CircleHeight > 0 ? LayoutOptions.Center : LayoutOptions.Fill;

            _ring.Color = border > 0 ? BorderColor : Color.Transparent;
            // Half the smaller side makes the box round when width and height are equal; with
            // unequal sides the corners are rounded by that radius.
            _ring.CornerRadius = new CornerRadius(Math.Min(width, height) / 2);

            _circle.Color = CircleColor;
            // The margin insets the circle by the border on every side, and its radius shrinks by
            // the same amount so it stays concentric with the ring. With side 20 and border 2, the
            // circle is 16 across with radius 8.
            _circle.Margin = new Thickness(border);
            _circle.CornerRadius = new CornerRadius(Math.Max(0, Math.Min(width, height) / 2 - border));

            // The text is 60% of the smaller side and at least 1: a 20-unit circle gets font size
            // 12, and a not yet sized view gets 1.
            _label.FontSize = Math.Max(1, Math.Min(width, height) * 0.6);
        }
    }
}
