/*
 * A ContentView that shows one bold, centred Label and passes its own bindable Text, FontSize and
 * LabelTextColor on to that label. The constructor makes the control itself the label's
 * BindingContext and binds three label properties to these control properties by path. Each change
 * to Text also runs Update, which writes the new text straight into the label, re-applies the font
 * size and colour bindings and sets the label as Content again.
 */
namespace Gardaria.Employee.Staff.Forms.Controls
{
    using Xamarin.Forms;
    using Xamarin.Forms.PancakeView;

    public class CircleLabel : ContentView
    {

        /// <summary>
        /// The single inner label, created in the constructor and reused by Update.
        /// </summary>
        protected Label _label;

        /// <summary>
        /// Defaults to null; the change callback casts the bindable back to CircleLabel and hands
        /// the new value to Update, where `as string` gives null for a non-string value.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(CircleLabel), null, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((CircleLabel)bindable).Update(newValue as string));

        /// <summary>
        /// Defaults to 14.0 and reaches the label only through the binding set in the constructor.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(CircleLabel), 14.0,
                BindingMode.OneWay);

        /// <summary>
        /// The default is transparent, so label text is invisible until a colour is set.
        /// </summary>
        public static readonly BindableProperty LabelTextColorProperty =
            BindableProperty.Create(nameof(LabelTextColor), typeof(Color), typeof(CircleLabel), Color.Transparent,
                BindingMode.OneWay);

        public static readonly BindableProperty FillColorProperty =
            BindableProperty.Create(nameof(FillColor), typeof(Color), typeof(CircleLabel), Color.Transparent,
                BindingMode.OneWay);

        public static readonly BindableProperty StrokeColorProperty =
            BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(CircleLabel), Color.Transparent,
                BindingMode.OneWay);

        public static readonly BindableProperty StrokeThicknessProperty =
            BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(CircleLabel), 2.0,
                BindingMode.OneWay);

        public string Text
        {
            get => (string) GetValue(TextProperty);
            set => this.SetValue(TextProperty, value);
        }

        public double FontSize
        {
            get => (double) GetValue(FontSizeProperty);
            set => this.SetValue(FontSizeProperty, value);
        }

        public Color LabelTextColor
        {
            get => (Color) GetValue(LabelTextColorProperty);
            set => this.SetValue(LabelTextColorProperty, value);
        }

        public Color FillColor
        {
            get => (Color) GetValue(FillColorProperty);
            set => this.SetValue(FillColorProperty, value);
        }

        public Color StrokeColor
        {
            get => (Color) GetValue(StrokeColorProperty);
            set =>this.SetValue(StrokeColorProperty, value);
        }

        public double StrokeThickness
        {
            get => (double) GetValue(StrokeThicknessProperty);
            set =>this.SetValue(StrokeThicknessProperty, value);
        }

        public CircleLabel()
        {
            this._label = new Label
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
            };
            
            
            // Pointing the context at the control lets the path strings below resolve against its
            // own properties instead of an inherited context.
            this._label.BindingContext = this;
            this._label.SetBinding(Label.TextProperty, "Text");
            this._label.SetBinding(Label.FontSizeProperty, "FontSize");
            this._label.SetBinding(Label.TextColorProperty, nameof(LabelTextColor));

            // Layout Children
            this.Content = this._label;

        }

        /// <summary>
        /// Sets the text directly as well as through the constructor's Text binding; each
        /// SetBinding call replaces the existing binding on that label property.
        /// </summary>
        private void Update(string newValue)
        {
            this._label.Text = newValue;
            this._label.SetBinding(Label.FontSizeProperty, "FontSize");
            this._label.SetBinding(Label.TextColorProperty, nameof(LabelTextColor));
            // Assigns the same label instance that is already the Content.
            this.Content = this._label;
        }
    }
}
