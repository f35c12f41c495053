using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A filled circle (a status dot, a bullet) of <see cref="CircleColor"/>,
    /// <see cref="CircleWidth"/> by <see cref="CircleHeight"/> units.
    /// </summary>
    public class CircleView : BoxView
    {
        public static readonly BindableProperty CircleColorProperty = BindableProperty.Create(nameof(CircleColor), typeof(Color), typeof(CircleView), Color.Default,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((CircleView)bindable).Color = (Color)newValue);

        public static readonly BindableProperty CircleHeightProperty = BindableProperty.Create(nameof(CircleHeight), typeof(double), typeof(CircleView), 10d,
                                                                                               propertyChanged: (bindable, oldValue, newValue) => ((CircleView)bindable).UpdateShape());

        public static readonly BindableProperty CircleWidthProperty = BindableProperty.Create(nameof(CircleWidth), typeof(double), typeof(CircleView), 10d,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((CircleView)bindable).UpdateShape());

        public CircleView()
        {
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

        private void UpdateShape()
        {
            WidthRequest = CircleWidth;
            HeightRequest = CircleHeight;
            CornerRadius = new CornerRadius(Math.Min(CircleWidth, CircleHeight) / 2);
        }
    }
}
